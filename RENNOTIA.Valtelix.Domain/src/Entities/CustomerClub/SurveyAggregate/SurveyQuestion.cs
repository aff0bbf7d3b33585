using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

/// <summary>
/// A question asked in a survey.
/// </summary>
[Table("Club_SurveyQuestion")]
public class SurveyQuestion
{
    public int Id { get; set; }
    public int SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
}
