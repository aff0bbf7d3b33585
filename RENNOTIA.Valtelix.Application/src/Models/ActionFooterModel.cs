/*
 * Carries a filter string paired with its action footer text.
 */
namespace RENNOTIA.Valtelix.Application.Models
{
    public class ActionFooterModel
    {
        public string Filter { get; set; }
        public string ActionFooter { get; set; }
    }
}
