using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


#region Command
/// <summary>
/// Results for one question within a date window; SurveyInfoId may be null.
/// </summary>
public class GetSurveyResultByQuestionIdQuery : IRequest<BaseCommandResponse<SurveyResponseModelDto>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    /// <summary>
    /// Dates arrive as strings and are converted with GetSystemDate before the repository call.
    /// </summary>
    public string StartDate { get; set; }
    public string EndDate { get; set; }
}
#endregion
