/*
 * Returns the units defined for a product, looked up by the product's identifier string. The
 * handler sends the query's ProductId to the product repository and wraps the unit list in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductUnitByShenaseQuery : IRequest<BaseCommandResponse<IEnumerable<ProductUnitDto>>>
{
    public string ProductId { get; set; }
}

internal sealed class GetProductUnitByShenaseQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetProductUnitByShenaseQuery, BaseCommandResponse<IEnumerable<ProductUnitDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<IEnumerable<ProductUnitDto>>> Handle(GetProductUnitByShenaseQuery request, CancellationToken cancellationToken)
    {
        // ProductId is passed as given; nothing is checked here for null or empty, so the
        // repository decides what such a value returns.
        var productUnits = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetProductUnitsByShenaseAsync(request.ProductId);
        return new BaseCommandResponse<IEnumerable<ProductUnitDto>>()
        {
            Data = productUnits
        };
    }
}
