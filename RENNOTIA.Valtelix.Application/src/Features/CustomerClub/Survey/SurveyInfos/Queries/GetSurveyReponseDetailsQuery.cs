/*
 * Returns detailed survey responses matching a filter object: the handler passes the filter to
 * GetSurveyQuestionResultDetails and packs the returned list into a ResultSet.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

public class GetSurveyReponseDetailsQuery : IRequest<BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>>
{
    /// <summary>
    /// The filter is passed to the repository as is; the handler reads none of its fields.
    /// </summary>
    public GetFilteredSurveyResponsesDetails data { get; set; }
}
internal sealed class GetSurveyReponseDetailsHandler : IRequestHandler<GetSurveyReponseDetailsQuery, BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyReponseDetailsHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>> Handle(GetSurveyReponseDetailsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var data = request.data;
        // The result must be non-null, since its Count is read below.
        var result = await unitOfWork.SurveyInfoRepository.GetSurveyQuestionResultDetails(data);
        // RecordCount is the length of the returned list, so 25 rows give 25; it counts only what
        // this call returned.
        var resultset = new ResultSet<SurveyResponseDetailDto>()
        {
            Result = result,
            RecordCount = result.Count
        };
        return BaseCommandResponse<ResultSet<SurveyResponseDetailDto>>.Success(resultset, message: "عملیات با موفقیت انجام شد");
    }
}
