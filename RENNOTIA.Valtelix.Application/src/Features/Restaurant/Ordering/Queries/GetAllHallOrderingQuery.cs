/*
 * Lists hall orders for the logged-in user through MediatR. The query carries optional serving,
 * hall, date-hour range, settle, cancel and reserve filters, and the handler passes them to
 * OrderingRepository.GetAllHallAsync. First it checks that the user's valid sale models include
 * the hall model, and returns an error response if they don't. Each returned row then gets local
 * date fields before the set is wrapped in BaseCommandResponse.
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
    /// <summary>
    /// Filter, Sort and PageNo come from FilterModel and go to the repository unchanged.
    /// </summary>
    public class GetAllHallOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<HallOrderingDto>>>
    {
        public bool? IsServing { set; get; }

        public short? HallCode { set; get; }

        public DateTime? FromDate { get; set; }
        /// <summary>
        /// FromHour and ToHour stay strings here and are forwarded without parsing.
        /// </summary>
        public string? FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToHour { get; set; }
        public bool? IsSettle { get; set; }

        public bool? IsCanceled { get; set; }

        public bool? IsReserve { get; set; }
    }

    internal sealed class GetAllHallOrderingQueryHandler : IRequestHandler<GetAllHallOrderingQuery,
        BaseCommandResponse<ResultSet<HallOrderingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllHallOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }


        public async Task<BaseCommandResponse<ResultSet<HallOrderingDto>>> Handle(GetAllHallOrderingQuery request,
            CancellationToken cancellationToken)
        {
            // Both repositories below come from this one unit of work.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The token's UserCode goes through ToInt, and the returned codes are compared as
            // shorts against the hall value.
            var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt());
            ResultSet<HallOrderingDto> result = new();
            // Sale model 2 stands for the hall. Unlike the delivery and take-away listings, a user
            // without it gets Error = true and a message, with an empty Data set.
            short hallSaleModel = (short)DefaultSaleModel.Hall;
            // If the user has no valid sale models, Any is false, so the call ends in the error
            // branch.
            if (!validSaleModel.Any(x => x == hallSaleModel))
            {
                return new BaseCommandResponse<ResultSet<HallOrderingDto>>
                {
                    Data = result,                   
                    Error = true,                  
                    Message = "شما به مدل ثبت سفارش سالن دسترسی ندارید",
                };
            }
            // Arguments are positional. Swapping FromDate with ToDate, or FromHour with ToHour,
            // still compiles because the types match, but it changes the query.
            result = await unitOfWork.OrderingRepository.GetAllHallAsync(request.IsServing, request.HallCode, request.FromDate, request.FromHour, request.ToDate,
                request.ToHour, request.IsSettle, request.IsCanceled, request.IsReserve, request.Filter, request.Sort, request.PageNo);


            // StartDate and EndDate become combined local date-times through GetSystemDateTime.
            // RegDate is split into a local date and a separate RegTime. A null start, end or
            // settle date leaves its local field null.
            foreach (var item in result.Result)
            {
                item.StartDateLocal = item.StartDate?.GetSystemDateTime();
                item.EndDateLocal = item.EndDate?.GetSystemDateTime();

                // RegDate is not nullable, so it is converted without a null check.
                item.RegDateLocal = item.RegDate.GetSystemDate();
                item.SettleDateTimeLocal = item.SettleDateTime?.GetSystemDate();
                item.RegTime = item.RegDate.GetTime();
            }

            // Error is not set here, so it keeps its default value.
            return new BaseCommandResponse<ResultSet<HallOrderingDto>>
            {
                Data = result                
            };
        }
    }
}
