/*
 * Maps one user's survey submission onto the Club_SurveyResponse table, tying a user code to a
 * survey by id.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey
{
    [Table("Club_SurveyResponse")]
    public class SurveyResponse
    {
        public int Id { get; set; }
        public long UserCode { get; set; }
        public int SurveyInfoId { get; set; }
    }
}
