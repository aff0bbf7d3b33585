/*
 * The share of a survey result for one group, given as a decimal Percentage.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class SurveyResultGroupUsageDto
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public decimal Percentage { get; set; }
    }
}
