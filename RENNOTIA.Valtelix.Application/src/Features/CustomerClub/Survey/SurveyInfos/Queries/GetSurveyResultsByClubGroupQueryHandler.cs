/*
 * Returns survey results for one question broken down by club group. The start and end date
 * strings are converted with GetSystemDate. The converted dates, together with the survey,
 * question and group ids, go to GetUsageGroupInSurveyResult, whose list is returned as a success
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyResultsByClubGroupQuery : IRequest<BaseCommandResponse<List<PublicSurveyResult>>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string StartDateLocal { get; set; }
    public string EndDateLocal { get; set; }
    /// <summary>
    /// Nullable, and a null value is forwarded to the repository unchanged, so how a missing group
    /// affects the result is decided there.
    /// </summary>
    public int? GroupId { get; set; }
}

#region Handler
internal sealed class GetSurveyResultsByClubGroupQueryHandler : IRequestHandler<GetSurveyResultsByClubGroupQuery, BaseCommandResponse<List<PublicSurveyResult>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;




    public GetSurveyResultsByClubGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }

    public async Task<BaseCommandResponse<List<PublicSurveyResult>>> Handle(GetSurveyResultsByClubGroupQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Only the two date strings are transformed here, and the three ids pass straight through.
        var repoModel = await unitOfWork.SurveyInfoRepository.GetUsageGroupInSurveyResult(request.SurveyInfoId, request.QuestionId, request.StartDateLocal.GetSystemDate(), request.EndDateLocal.GetSystemDate(), request.GroupId);

        return BaseCommandResponse<List<PublicSurveyResult>>.Success(repoModel);
    }
}
#endregion
