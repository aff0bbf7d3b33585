/*
 * Defines the takeaway order list query and its handler, which return one page of takeaway orders
 * only to a user whose valid sale models include model 3. The handler reads the user code from the
 * token, asks the sale model repository for the user's models, and returns an empty page when 3 is
 * missing. Otherwise it sends the date-hour range, settle and reserve flags and paging fields to
 * the ordering repository. It then sets the local registration and settle dates and the
 * registration time on every order.
 */
using RENNOTIA.Valtelix.Application.Paging;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// There are no cancel, zone or single-date filters, unlike the delivery list. The repository's
/// takeaway query gets only these six fields plus Filter, Sort and PageNo.
/// </summary>
public class GetAllTakeAwayOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>>
{
    public DateTime? FromDate  { get; set; }
    public string?   FromHour  { get; set; }
    public DateTime? ToDate    { get; set; }
    public string?   ToHour    { get; set; }
    public bool?     IsSettle    { get; set; }
    public bool?     IsReserve   { get; set; }
}

internal sealed class GetAllTakeAwayOrderingQueryHandler : IRequestHandler<GetAllTakeAwayOrderingQuery, BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper       _tokenHelper;

    public GetAllTakeAwayOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper       = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>> Handle(GetAllTakeAwayOrderingQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt(-1));

        var resultSet = new ResultSet<TakeAwayOrderingDto>();

        const short takeawaySaleModel = 3;

        // Missing model 3 yields a normal response with an empty ResultSet, not an error.
        if (validSaleModel.Any(x => x == takeawaySaleModel).Not()) return new BaseCommandResponse<ResultSet<TakeAwayOrderingDto>> { Data = resultSet };

        resultSet = await unitOfWork.OrderingRepository.
                                     GetAllTakeAwayAsync(request.FromDate, request.FromHour,
                                                         request.ToDate,   request.ToHour,
                                                         request.IsSettle, request.IsReserve,
                                                         request.Filter,   request.Sort, 
                                                         request.PageNo);



        foreach (var order in resultSet.Result)
        {
            order.RegDateLocal = order.RegDate.GetSystemDate();
            // SettleDateTime is nullable, so an unsettled order keeps a null SettleDateTimeLocal.
            order.SettleDateTimeLocal  = order.SettleDateTime?.GetSystemDate();

            order.RegTime         = order.RegDate.GetTime();
        }

        return new BaseCommandResponse<ResultSet<TakeAwayOrderingDto>> { Data = resultSet };
    }
}
