/*
 * Returns a list of PublicSurveyResult for one survey question, filtered by an optional survey, a
 * local date range and a club GroupId. The handler converts the date strings with GetSystemDate,
 * passes everything to GetUsageGroupInSurveyResult and returns its list unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using DateTime = System.DateTime;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
public class GetSurveyResultsByClubGroupQuery : IRequest<BaseCommandResponse<List<PublicSurveyResult>>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    /// <summary>
    /// Local date string, converted with GetSystemDate before the query.
    /// </summary>
    public string? StartDateLocal { get; set; }
    public string? EndDateLocal { get; set; }
    /// <summary>
    /// Optional, and passed to the repository as the last argument, unchanged.
    /// </summary>
    public int? GroupId { get; set; }
}
internal sealed class GetSurveyResultsByClubGroupQueryHandler : IRequestHandler<GetSurveyResultsByClubGroupQuery, BaseCommandResponse<List<PublicSurveyResult>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyResultsByClubGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<List<PublicSurveyResult>>> Handle(GetSurveyResultsByClubGroupQuery request, CancellationToken cancellationToken)
    {
        DateTime? startDate = request.StartDateLocal.GetSystemDate();
        DateTime? endDate = request.EndDateLocal.GetSystemDate();
        var _uow = _unitOfWorkContext.GetUnitOfWork();
        // Arguments go in the order survey, question, start, end, group.
        var result = await _uow.SurveyInfoRepository.GetUsageGroupInSurveyResult(request.SurveyInfoId,
            request.QuestionId,
            startDate,
           endDate,
            request.GroupId
            );
        return BaseCommandResponse<List<PublicSurveyResult>>.Success(result, MessageText: "عملیات با موفقیت انجام شد");
    }
}
