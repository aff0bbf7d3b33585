using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

/// <summary>
/// A choice of a survey question, stored in Club_QuestionOptions, shown in OrderNo order.
/// </summary>
[Table("Club_QuestionOptions")]
public class QuestionOption
{
    public int Id { get; set; }
    public int QuestionId { get; set; }
    public string Text { get; set; } = null!;
    public int OrderNo { get; set; }
}
