/*
 * Carries one survey answer as two strings, Selected and Desc.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class SurveyParamModel
    {
        public string Selected { get; set; }
        public string Desc { get; set; }
    }
}
