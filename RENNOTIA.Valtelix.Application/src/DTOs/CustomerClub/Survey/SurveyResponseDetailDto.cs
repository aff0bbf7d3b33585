
/*
 * One answer inside a survey response. The option id, rating value and free text are each
 * optional, and any of them may be absent.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyResponseDetailDto 
{
    public int Id { get; set; }

    public int SurveyInfoId { get; set; }

    public int QuestionId { get; set; }

    public int SurveyResponseId { get; set; }

    public int? QuestionOptionsId { get; set; }

    public byte? RatingValue { get; set; }

    public string ResponseText { get; set; }
}
