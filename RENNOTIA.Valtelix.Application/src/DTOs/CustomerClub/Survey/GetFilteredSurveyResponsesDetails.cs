/*
 * Extends FilterModel with filters for survey response details: an optional survey id, a
 * descriptive-only switch and an optional date range.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class GetFilteredSurveyResponsesDetails : FilterModel
    {
        public int? SurveyInfoId { get; set; }

        public bool FetchDescriptiveOnly { get; set; }

        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
