/*
 * Fills prices into a caller-supplied product list. The handler loads all price lists, matches
 * each product by id and unit code, and copies the price column chosen by PriceListTypeCode.
 * Products with no matching price entry keep whatever Price they arrived with.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductPriceByIdQuery : IRequest<BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>>
{
    public IEnumerable<ProductPriceOnlyDto> Products { get; set; }
    public byte PriceListTypeCode { get; set; }
    

}
internal sealed class GetProductPriceByIdQueryHandler : IRequestHandler<GetProductPriceByIdQuery, BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetProductPriceByIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
    _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>> Handle(GetProductPriceByIdQuery request, CancellationToken cancellationToken)
    {
        // All price-list rows are loaded once and searched in memory, so each product costs a
        // linear scan over the whole list.
        var prices = (await _unitOfWorkContext.GetUnitOfWork().PriceListRepository.GetAllAsync()).Result;

        // Materializing the request's sequence means the items changed below are the same objects
        // placed in the response.
        var products = request.Products.ToList();

        foreach (var item in products)
        {
            // Both id and unit must match; the first matching row wins when several do.
            var price = prices.FirstOrDefault(x => x.ProductId == item.Id && x.UnitCode == item.UnitCode);
            if (price == null)
                continue;


            // Codes 0 to 6 pick Price0 to Price6. For example, code 3 takes Price3, while any
            // other code, such as 9, falls back to Price0.
            item.Price = request.PriceListTypeCode switch
            {

                0 => price.Price0,
                1 => price.Price1,
                2 => price.Price2,
                3 => price.Price3,
                4 => price.Price4,
                5 => price.Price5,
                6 => price.Price6,
                _ => price.Price0
            };

        }

        return new()
        {
            Data = products
        };
    }
}
