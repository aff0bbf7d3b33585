
/*
 * One response by UserCode to a survey, with start and end times, elapsed seconds, an optional
 * SerialFactor and FiscalYear, and its detail rows, whose list starts empty.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyResponseDto 
{
    public int Id { get; set; }

    public long UserCode { get; set; }

    public long Code_Tarafh { get; set; }

    public int SurveyInfoId { get; set; }

    public DateTime AnswerDateStart { get; set; }

    public DateTime AnswerDateEnd { get; set; }

    public long ElapsedTimeSecond { get; set; }

    public long? SerialFactor { get; set; }

    public short? FiscalYear { get; set; }

    public List<SurveyResponseDetailDto> Response_Detail { get; set; } = new();
}
