using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

/// <summary>
/// One customer's answers to a survey, stored in Club_SurveyResponse: who answered (user and
/// correspondent Code_Tarafh), when and how long it took, the invoice it followed (SerialFactor,
/// FiscalYear) and the answers as SurveyResponseDetail rows.
/// </summary>
[Table("Club_SurveyResponse")]
public class SurveyResponse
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
    public List<SurveyResponseDetail> Details { get; set; } = [];

    public SurveyResponse()
    {
    }

    public SurveyResponse(long userCode, long code_Tarafh, int surveyInfoId, DateTime answerDateStart,
        DateTime answerDateEnd, long elapsedTimeSecond, long? serialFactor, short? fiscalYear)
    {
        UserCode = userCode;
        Code_Tarafh = code_Tarafh;
        SurveyInfoId = surveyInfoId;
        AnswerDateStart = answerDateStart;
        AnswerDateEnd = answerDateEnd;
        ElapsedTimeSecond = elapsedTimeSecond;
        SerialFactor = serialFactor;
        FiscalYear = fiscalYear;
    }

    /// <summary>
    /// Adds the answer to one question: a chosen option, a rating or a text.
    /// </summary>
    public void AddDetail(int questionId, int? questionOptionsId, byte? ratingValue, string? responseText)
    {
        Details.Add(new SurveyResponseDetail
        {
            ServeyResponseId = Id,
            QuestionId = questionId,
            QuestionOptionsId = questionOptionsId,
            RatingValue = ratingValue,
            ResponseText = responseText,
        });
    }
}
