/*
 * Lists delivery orders for the logged-in user, gated by the sale models that user may use. The
 * handler takes one unit of work and loads the sale models valid for the user code in the login
 * token. If Delivery is not among them, it stops with an empty ResultSet. Otherwise it passes
 * every filter on the query to OrderingRepository.GetAllDeliveryAsync, fills each row's local date
 * and time fields from its stored timestamps, and wraps the page in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAllDeliveryOrdering : FilterModel, IRequest<BaseCommandResponse<ResultSet<DeliveryOrderingDto>>>
    {
        public DateTime? Date { get; set; }

        public DateTime? FromDate { get; set; }
        public string? FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToHour { get; set; }
        public bool? IsSettle { get; set; }

        public bool? IsCanceled { get; set; }

        public bool? IsReserve { get; set; }
        public int? ZoneCode { get; set; }
    }

    internal sealed class GetAllDeliveryOrderingHandler : IRequestHandler<GetAllDeliveryOrdering,
        BaseCommandResponse<ResultSet<DeliveryOrderingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllDeliveryOrderingHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<DeliveryOrderingDto>>> Handle(GetAllDeliveryOrdering request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The token's user code is converted with ToInt before the lookup, and both
            // repositories used by this handler come from this same unit of work.
            var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt());
            ResultSet<DeliveryOrderingDto> result = new();
            short deliverySaleModel = (short)DefaultSaleModel.Delivery;
            // A user without Delivery gets a response whose Data is the ResultSet constructed just
            // above, which the repository never filled.
            if (!validSaleModel.Any(x => x == deliverySaleModel))
            {
                return new BaseCommandResponse<ResultSet<DeliveryOrderingDto>>
                {
                    Data = result
                };
            }
            result = await unitOfWork.OrderingRepository.GetAllDeliveryAsync(request.Date, request.FromDate, request.FromHour, request.ToDate,
               request.ToHour, request.IsSettle, request.IsCanceled, request.IsReserve, request.ZoneCode, request.Filter, request.Sort, request.PageNo);

            // RegDate and DeliveryDateTime are each split into a date from GetSystemDate and a
            // time from GetTime. When the page is empty, the loop has nothing to convert.
            foreach (var item in result.Result)
            {
                item.RegDateLocal = item.RegDate.GetSystemDate();
                item.RegTime = item.RegDate.GetTime();

                item.DeliveryDateLocal = item.DeliveryDateTime.GetSystemDate();
                item.DeliveryTime = item.DeliveryDateTime.GetTime();

                // SettleDateTime and CourierAssignDate are nullable, so ?. leaves
                // SettleDateTimeLocal and CourierAssignDateLocal null for rows where the source
                // value is null.
                item.SettleDateTimeLocal = item.SettleDateTime?.GetSystemDate();

                item.CourierAssignDateLocal = item.CourierAssignDate?.GetSystemDate();
            }           

            return new BaseCommandResponse<ResultSet<DeliveryOrderingDto>>
            {
                Data = result
            };
        }
    }
}
