/*
 * One response value with its response count and percentage, both held as decimal.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class PublicSurveyResult
    {
        public string ResponseValue { get; set; }
        public decimal CountResponse { get; set; }
        public decimal CalPercent { get; set; }
    }
}
