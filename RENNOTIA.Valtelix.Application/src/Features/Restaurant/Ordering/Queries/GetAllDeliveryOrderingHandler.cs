/*
 * Returns one page of delivery orders, but only to a user whose valid sale models include
 * delivery. The handler takes the logged-in user's code from the token helper and asks the sale
 * model repository which models that user may use. If model 1 is absent, it returns an empty
 * result set. Otherwise it passes the request filters to the ordering repository, then fills the
 * local date and time fields on each returned order.
 */
using RENNOTIA.Valtelix.Application.Paging;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed class GetAllDeliveryOrderingHandler : IRequestHandler<GetAllDeliveryOrdering, BaseCommandResponse<ResultSet<DeliveryOrderingDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetAllDeliveryOrderingHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<ResultSet<DeliveryOrderingDto>>> Handle(GetAllDeliveryOrdering request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt(-1));

        var resultSet = new ResultSet<DeliveryOrderingDto>();

        const short deliverySaleModel = 1;

        // A user without sale model 1 gets a normal response holding the empty ResultSet created
        // above, not an error.
        if (validSaleModel.Any(x => x == deliverySaleModel).Not()) return new BaseCommandResponse<ResultSet<DeliveryOrderingDto>> { Data = resultSet };

        resultSet = await unitOfWork.OrderingRepository.
                                     GetAllDeliveryAsync(request.Date,
                                                         request.FromDate, request.FromHour,
                                                         request.ToDate, request.ToHour,
                                                         request.IsSettle, request.IsCanceled,
                                                         request.IsReserve, request.ZoneCode,
                                                         request.Filter, request.Sort, request.PageNo);



        // The repository returns only stored dates, and the local fields are set here.
        // Registration and delivery dates are each split into a local date and a separate time.
        // Because of the ?. calls, the nullable settle and courier dates stay null when unset.
        foreach (var order in resultSet.Result)
        {
            order.RegDateLocal = order.RegDate.GetSystemDate();
            order.RegTime = order.RegDate.GetTime();
            order.DeliveryDateLocal = order.DeliveryDateTime.GetSystemDate();
            order.DeliveryTime = order.DeliveryDateTime.GetTime();


            order.SettleDateTimeLocal = order.SettleDateTime?.GetSystemDate();
            order.CourierAssignDateLocal = order.CourierAssignDate?.GetSystemDate();

        }

        return new BaseCommandResponse<ResultSet<DeliveryOrderingDto>> { Data = resultSet };
    }
}
