/*
 * Returns a list of PublicSurveyResult for one survey question, filtered by an optional survey, a
 * local date range and a sale model. The handler converts the date strings with GetSystemDate and
 * passes them, with the OrderingType sale model, to GetUsageSaleModelInSurveyResult, returning the
 * list as it comes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using DateTime = System.DateTime;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
public class GetSurveyResultsBySalesModelQuery : IRequest<BaseCommandResponse<List<PublicSurveyResult>>>
{
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    /// <summary>
    /// Local date strings, turned into DateTime? by GetSystemDate in the handler.
    /// </summary>
    public string? StartDateLocal { get; set; }
    public string? EndDateLocal { get; set; }
    /// <summary>
    /// An OrderingType value from the restaurant enums, optional and forwarded unchanged.
    /// </summary>
    public OrderingType? SaleModelCode { get; set; }
}
internal sealed class GetSurveyResultsBySalesModelQueryHandler : IRequestHandler<GetSurveyResultsBySalesModelQuery, BaseCommandResponse<List<PublicSurveyResult>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyResultsBySalesModelQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<List<PublicSurveyResult>>> Handle(GetSurveyResultsBySalesModelQuery request, CancellationToken cancellationToken)
    {
        DateTime? startDate = request.StartDateLocal.GetSystemDate();
        DateTime? endDate = request.EndDateLocal.GetSystemDate();
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Same flow as the club-group query, with the sale model in place of GroupId as the final
        // argument.
        var result = await unitOfWork.SurveyInfoRepository.GetUsageSaleModelInSurveyResult(request.SurveyInfoId,
            request.QuestionId,
            startDate,
            endDate,
            request.SaleModelCode
            );
        return BaseCommandResponse<List<PublicSurveyResult>>.Success(result, message: "عملیات با موفقیت انجام شد");
    }
}
