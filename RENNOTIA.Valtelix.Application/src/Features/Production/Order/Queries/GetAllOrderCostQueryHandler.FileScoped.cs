/*
 * Returns one page of cost rows for a single order by passing the order serial, with the inherited
 * filter, sort and page number, straight to the order repository.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;



namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

/// <summary>
/// Filter, Sort and PageNo are inherited from FilterModel. OrderSerial selects the order whose
/// costs are listed.
/// </summary>
public class GetAllOrderCostQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderCostDto>>>
{
    public long OrderSerial { get; set; }

}


internal sealed class GetAllOrderCostQueryHandler : IRequestHandler<GetAllOrderCostQuery, BaseCommandResponse<ResultSet<OrderCostDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllOrderCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<OrderCostDto>>> Handle(GetAllOrderCostQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No fiscal year is passed here, unlike the other order list queries. The repository's
        // result set is returned unchanged.
        var result = await unitOfWork.OrderRepository.GetAllCostAsync(request.OrderSerial, request.Filter, request.Sort, request.PageNo);
        return new BaseCommandResponse<ResultSet<OrderCostDto>> { Data = result };
    }
}
