/*
 * Carries a filter string and an action footer string; the treasury and fund transfer list action
 * models inherit from it.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2
{
    public class ActionFooterVm
    {
        public string Filter { get; set; }
        public string ActionFooter { get; set; }
    }
}
