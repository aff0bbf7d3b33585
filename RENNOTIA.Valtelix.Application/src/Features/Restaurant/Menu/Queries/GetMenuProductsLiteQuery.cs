/*
 * Returns a flat, priced list of one menu's products from the database named in the request,
 * optionally narrowed by category, product code or search text. The menu repository supplies
 * joined product and category rows, all of them are priced in a single CalculateProductPriceQuery,
 * and each row is merged with its price into a lite DTO. An empty row set returns an empty list
 * without pricing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

/// <summary>
/// Null CategoryCode, ProductCode or ProductSearch are passed unchanged to the repository query.
/// </summary>
public class GetMenuProductsLiteQuery: IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceLiteDto>>>
{
    public short MenuCode { get; set; }
    public short? CategoryCode { get; set; }
    public long? ProductCode { get; set; }
    public string ProductSearch { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class GetMenuProductsLiteQueryHandler : IRequestHandler<GetMenuProductsLiteQuery, BaseCommandResponse<IEnumerable<MenuProductPriceLiteDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly IMediator mediator;

    public GetMenuProductsLiteQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.mediator = mediator;
    }

    public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceLiteDto>>> Handle(GetMenuProductsLiteQuery request, CancellationToken cancellationToken)
    {
        // Opens a unit of work for the database named in the request rather than the current
        // context's default.
        var unitOfWork = unitOfWorkContext.Create(request.DatabaseName, true);

        var saleDocType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);
        var allProducts = await unitOfWork.MenuRepository.GetProductsAsync(request.MenuCode, request.CategoryCode, request.ProductCode, request.ProductSearch, true);

        // Returning here avoids calling First on an empty set and sending a price query with no
        // products.
        if (!allProducts.Any())
        {
            return new BaseCommandResponse<IEnumerable<MenuProductPriceLiteDto>>
            {
                Data = new List<MenuProductPriceLiteDto>()
            };
        }

        var result = new List<MenuProductPriceLiteDto>();

        // The price list type is read from the first row only, so every row is priced under it;
        // property code is null for all products.
        var prices =
            (await mediator.Send(new CalculateProductPriceQuery
            {
                PriceListTypeCode = allProducts.First().PriceListTypeCode,
                Date = DateTime.Now,
                DocumentTypeCode = saleDocType.Code.ToInt(),
                Products = allProducts.Select(x => new ProductPriceParamDto
                {
                    Code = x.ProductCode,
                    PropertyCode = null,
                    UnitCode = x.ProductUnitCode
                })
            }, cancellationToken)).Data;

        foreach (var item in allProducts)
        {
            // Matches on product code and unit, so each unit row takes its own price.
            var foundItem = prices.First(x => x.Code == item.ProductCode && x.UnitCode == item.ProductUnitCode);

            // CalPrice is Fee minus CalDiscount, e.g. Fee 100 with CalDiscount 15 gives 85.
            result.Add(new MenuProductPriceLiteDto
            {
                Name = item.ProductName,
                Code = item.ProductCode,
                Summary = item.ProductSummary,
                PicThumb = item.ProductPicThumb,
                CategoryCode = item.CategoryCode,
                CategoryName = item.CategoryName,
                CategoryPicThumbName = item.CategoryPicThumbName,
                Price = foundItem.Price,
                Discount = foundItem.Discount,
                DiscountIsPercent = foundItem.DiscountIsPercent,
                CalDiscount = foundItem.CalDiscount,
                CalPrice = foundItem.Fee - foundItem.CalDiscount,
                Tax = foundItem.Tax,
                Toll = foundItem.Toll,
                TaxInPrice = foundItem.TaxInPrice
            });
        }

        // One result entry per repository row, in the repository's order.
        return new BaseCommandResponse<IEnumerable<MenuProductPriceLiteDto>>
        {
            Data = result
        };
    }
}
