/*
 * Lists takeaway orders for the logged-in user, gated by sale model in the same way as the
 * delivery list. The handler loads the sale models valid for the token's user code from one unit
 * of work and returns an unfilled ResultSet when Takeaway is absent. Otherwise it queries
 * OrderingRepository.GetAllTakeAwayAsync with the date and hour range, the settle and reserve
 * flags, and the paging fields. It then fills each row's local date and time.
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
    public class GetAllTakeAwayOrderingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>>
    {
        public DateTime? FromDate { get; set; }
        public string? FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string? ToHour { get; set; }
        public bool? IsSettle { get; set; }
        public bool? IsReserve { get; set; }
    }

    internal sealed class GetAllTakeAwayOrderingQueryHandler : IRequestHandler<GetAllTakeAwayOrderingQuery,
        BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllTakeAwayOrderingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }


        public async Task<BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>> Handle(GetAllTakeAwayOrderingQuery request,
            CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var validSaleModel = await unitOfWork.SaleModelRepository.GetValidByUserAsync(_tokenHelper.LoginInfo.UserCode.ToInt());
            ResultSet<TakeAwayOrderingDto> result = new();
            // The enum value is cast to short so it can be compared directly with each entry in
            // the valid sale model list.
            short takeawaySaleModel = (short)DefaultSaleModel.Takeaway;
            if (!validSaleModel.Any(x => x == takeawaySaleModel))
            {
                return new BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>
                {
                    Data = result
                };
            }
            // The takeaway query has no zone, date or cancellation filter, so only these nine
            // arguments are passed, in the repository's parameter order.
            result = await unitOfWork.OrderingRepository.GetAllTakeAwayAsync(request.FromDate, request.FromHour, request.ToDate, request.ToHour,
                request.IsSettle, request.IsReserve, request.Filter, request.Sort, request.PageNo);
            
            foreach (var item in result.Result)
            {
                item.RegDateLocal = item.RegDate.GetSystemDate();
                // SettleDateTime is nullable, so SettleDateTimeLocal stays null for rows without
                // one. RegDate, which is not nullable, always yields both a local date and a time.
                item.SettleDateTimeLocal = item.SettleDateTime?.GetSystemDate();
                item.RegTime = item.RegDate.GetTime();
            }            

            return new BaseCommandResponse<ResultSet<TakeAwayOrderingDto>>
            {
                Data = result
            };

        }


    }
}
