/*
 * Lists production orders for the current fiscal year with three optional filters and fills local
 * tracking and registration dates on each returned row. Each filter is passed through as a
 * nullable bool, so null, true and false reach the repository as three distinct values. Paging,
 * filtering and sorting are done by the repository.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    public class GetAllOrderQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDto>>>
    {
        public bool? IsCompleted { get; set; }

        public bool? IsCertained { get; set; }

        public bool? HasAccDocument { get; set; }
    }
    internal sealed class GetAllOrderQueryHandler : IRequestHandler<GetAllOrderQuery, BaseCommandResponse<ResultSet<OrderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllOrderQueryHandler( IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<OrderDto>>> Handle(GetAllOrderQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            
            short year = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            
            // The argument order differs from the request's property order: accounting document
            // first, then certained, then completed.
            var result = await unitOfWork.OrderRepository.GetAllAsync(year, request.HasAccDocument, request.IsCertained, request.IsCompleted, request.Filter, request.Sort, request.PageNo);

            foreach (var item in result.Result)
            {
                // Both dates are converted per row with GetSystemDate. Either may be null, and its
                // local value then stays null.
                item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                item.RegDateLocal = item.RegDate?.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<OrderDto>>
            {
                Data = result
            };
        }
    }
}
