/*
 * Returns one page of an order's cost lines. It passes the order serial, filter, sort and page
 * number straight to the order repository and wraps the returned ResultSet unchanged in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    internal sealed class GetAllOrderCostQueryHandler : IRequestHandler<GetAllOrderCostQuery, BaseCommandResponse<ResultSet<OrderCostDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllOrderCostQueryHandler( IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<OrderCostDto>>> Handle(GetAllOrderCostQuery request, CancellationToken cancellationToken)
        {
            // Unlike the list queries beside it, this handler applies no fiscal year from the
            // login token; the order serial alone scopes the rows.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderRepository.GetAllCostAsync(request.OrderSerial, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<OrderCostDto>>
            {
                Data = result
            };
        }
    }
}
