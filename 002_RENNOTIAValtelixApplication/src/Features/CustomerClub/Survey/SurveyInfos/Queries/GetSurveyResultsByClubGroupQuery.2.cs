using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


#region Command
/// <summary>
/// Results for one question broken down by customer club group.
/// </summary>
public class GetSurveyResultsByClubGroupQuery : IRequest<BaseCommandResponse<List<PublicSurveyResult>>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string StartDateLocal { get; set; }
    public string EndDateLocal { get; set; }
    /// <summary>
    /// GroupId is nullable and passed through as is to the repository.
    /// </summary>
    public int? GroupId { get; set; }
}
#endregion
