using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Sets Price on each given product from the price list, choosing one of seven price columns by
/// PriceListTypeCode.
/// </summary>
public class GetProductPriceByIdQuery : IRequest<BaseCommandResponse<IEnumerable<ProductPriceOnlyDto>>>
{
    public IEnumerable<ProductPriceOnlyDto> Products { get; set; }
    public byte PriceListTypeCode { get; set; }
    

}
