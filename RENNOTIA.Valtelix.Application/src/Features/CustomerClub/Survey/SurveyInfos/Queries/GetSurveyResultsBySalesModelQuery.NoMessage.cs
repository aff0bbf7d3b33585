/*
 * Returns survey results for one question broken down by sales model, where the sales model is
 * given as an OrderingType from the restaurant enums. The date strings are converted with
 * GetSystemDate. The converted dates, the ids and the sales model code then go to
 * GetUsageSaleModelInSurveyResult, whose list is returned as a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyResultsBySalesModelQuery : IRequest<BaseCommandResponse<List<PublicSurveyResult>>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string StartDateLocal { get; set; }
    public string EndDateLocal { get; set; }
    /// <summary>
    /// Nullable OrderingType that is passed to the repository unchanged, null included.
    /// </summary>
    public OrderingType? SaleModelCode { get; set; }
}

#region Handler
internal sealed class GetSurveyResultsBySalesModelQueryHandler : IRequestHandler<GetSurveyResultsBySalesModelQuery, BaseCommandResponse<List<PublicSurveyResult>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;




    public GetSurveyResultsBySalesModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }

    public async Task<BaseCommandResponse<List<PublicSurveyResult>>> Handle(GetSurveyResultsBySalesModelQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // SurveyInfoId and SaleModelCode both pass through as nullable values, and only the date
        // strings are transformed before the call.
        var repoModel = await unitOfWork.SurveyInfoRepository.GetUsageSaleModelInSurveyResult(request.SurveyInfoId, request.QuestionId, request.StartDateLocal.GetSystemDate(), request.EndDateLocal.GetSystemDate(), request.SaleModelCode);

        return BaseCommandResponse<List<PublicSurveyResult>>.Success(repoModel);
    }
}
#endregion
