/*
 * Builds a priced list of menu products. Active menus, optionally narrowed to one code, are each
 * reloaded with their categories, and every category product becomes a row. Each menu's rows are
 * priced in one batch through a CalculateProductPriceQuery sent by the mediator, using that menu's
 * price list and the top sale document type, and prices are copied back by matching code, unit and
 * property. When no menu code is requested, service-charge and shipping-cost rows are appended,
 * priced with price list type 0. All repository calls share one unit of work taken at the start of
 * Handle.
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

internal sealed class GetMenuProductsDataQueryHandler : IRequestHandler<GetMenuProductsDataQuery, BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
    /// <summary>
    /// Source of the unit of work; Handle asks it for one unit of work and uses that for every
    /// repository call.
    /// </summary>
    private readonly IUnitOfWorkContext unitOfWorkContext;
    /// <summary>
    /// Used to send the price calculation queries to their own handler instead of pricing products
    /// here.
    /// </summary>
    private readonly IMediator mediator;

    public GetMenuProductsDataQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.mediator = mediator;
    }

    public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>> Handle(GetMenuProductsDataQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        // Keeps only active menus, and when a code is requested only the menu with that code. For
        // example, with Code 3 and menu 3 inactive, nothing passes, and because a code was set the
        // extra products below are skipped too, so Data is empty. The Where is lazy and runs when
        // the loop below enumerates it.
        var menus =
            (await unitOfWork.MenuRepository.GetAllAsync())
            .Result
            .Where(x =>
            {
                if (x.IsActive)
                {
                    if (request.Code != null)
                        return x.Code == request.Code.GetValueOrDefault();

                    return true;
                }
                
                return false;
            });

        // Fetched once; its Code, converted by ToInt, is the document type for every price query
        // in this method.
        var saleDocType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);
        var result = new List<MenuProductPriceDto>();

        foreach (var item in menus)
        {
            // Holds one menu's rows so they can be priced in a single query before being added to
            // the result.
            var temp = new List<MenuProductPriceDto>();

            // Reloads the menu by code to read its Categories; a missing menu or one with no
            // categories adds no rows.
            var menu = await unitOfWork.MenuRepository.GetAsync(item.Code);
            if (menu == null || !menu.Categories.Any()) continue;

            foreach (var category in menu.Categories)
            {
                // A product listed in two categories gives two rows, each with its own category
                // code and name.
                var menuCategory = await unitOfWork.MenuCategoryRepository.GetAsync(category.Code);

                foreach (var product in menuCategory.Products)
                {
                    // Price fields stay unset here and are filled from the batch price result
                    // below; PicThumbName is the category's picture, not the product's.
                    temp.Add(new MenuProductPriceDto
                    {
                        Color = product.Color,
                        Code = product.Code,
                        PropertyCode = product.PropertyCode,
                        Name = product.Name,
                        UnitCode = product.UnitCode,
                        CategoryCode = category.Code,
                        TaxInPrice = product.TaxInPrice,
                        ProductNature = product.NatureCode,
                        MenuCode = menu.Code,
                        Id = product.Id,
                        CategoryName = category.Name,
                        PicThumbName = category.PicThumbName
                    });
                }
            }

            // One price query per menu, using the menu's price list type and the current local
            // time; the product list is a lazy projection of this menu's rows.
            var prices =
                (await mediator.Send(new CalculateProductPriceQuery
                {
                    PriceListTypeCode = menu.PriceListTypeCode,
                    Date = DateTime.Now,
                    DocumentTypeCode = saleDocType.Code.ToInt(),
                    Products = temp.Select(x => new ProductPriceParamDto
                    {
                        Code = x.Code,
                        PropertyCode = x.PropertyCode,
                        UnitCode = x.UnitCode
                    })
                }, cancellationToken)).Data;

            foreach (var menuProduct in temp)
            {
                // Matches on code, unit and property together; First throws if the price result
                // has no such entry. Duplicate rows of one product take the same price entry.
                var foundItem = prices.First(x =>
                    x.Code == menuProduct.Code && x.UnitCode == menuProduct.UnitCode && x.PropertyCode == menuProduct.PropertyCode);
                menuProduct.Discount = foundItem.Discount;
                menuProduct.DiscountIsPercent = foundItem.DiscountIsPercent;
                menuProduct.Price = foundItem.Price;
                menuProduct.Tax = foundItem.Tax;
                menuProduct.Toll = foundItem.Toll;
            }

            result.AddRange(temp);
        }

        // Service charge and shipping cost are only added when the request names no menu.
        if (!request.Code.HasValue)
        {
            var serviceChargeProduct =
                await unitOfWork.ProductRepository.GetServiceChargeProductAsync();
            if (serviceChargeProduct != null)
            {
                // Priced with price list type 0 and no property code, independent of any menu.
                var temp =
                    (await mediator.Send(new CalculateProductPriceQuery
                    {
                        PriceListTypeCode = 0,
                        Date = DateTime.Now,
                        DocumentTypeCode = saleDocType.Code.ToInt(),
                        Products = new List<ProductPriceParamDto>
                        {
                            new ProductPriceParamDto
                            {
                                Code = serviceChargeProduct.Code,
                                UnitCode = serviceChargeProduct.UnitCode
                            }
                        }
                    })).Data;

                // Price, discount, tax and toll are copied, and First throws if the price result
                // is empty.
                result.Add(new MenuProductPriceDto
                {
                    Price = temp.First().Price,
                    Code = serviceChargeProduct.Code,
                    Name = serviceChargeProduct.Name,
                    UnitCode = serviceChargeProduct.UnitCode,
                    TaxInPrice = serviceChargeProduct.TaxInPrice,
                    ProductNature = serviceChargeProduct.Nature,
                    Discount = temp.First().Discount,
                    DiscountIsPercent = temp.First().DiscountIsPercent,
                    Tax = temp.First().Tax,
                    Toll = temp.First().Toll
                });
            }

            // Looked up and priced the same way as the service charge; a null product adds no row.
            var shippingCostProduct = await unitOfWork.ProductRepository.GetShippingCostProductAsync();
            if (shippingCostProduct != null)
            {
                var temp = (await mediator.Send(new CalculateProductPriceQuery
                {
                    PriceListTypeCode = 0,
                    Date = DateTime.Now,
                    DocumentTypeCode = saleDocType.Code.ToInt(),
                    Products = new List<ProductPriceParamDto>
                    {
                        new ProductPriceParamDto
                        {
                            Code = shippingCostProduct.Code,
                            UnitCode = shippingCostProduct.UnitCode
                        }
                    }
                })).Data;

                // As with the service charge, an empty price result throws.
                result.Add(new MenuProductPriceDto
                {
                    Price = temp.First().Price,
                    Code = shippingCostProduct.Code,
                    Name = shippingCostProduct.Name,
                    UnitCode = shippingCostProduct.UnitCode,
                    TaxInPrice = shippingCostProduct.TaxInPrice,
                    ProductNature = shippingCostProduct.Nature,
                    Discount = temp.First().Discount,
                    DiscountIsPercent = temp.First().DiscountIsPercent,
                    Tax = temp.First().Tax,
                    Toll = temp.First().Toll
                });
            }
        }

        // Data is always a list, empty when no menu and no extra product qualified.
        return new BaseCommandResponse<IEnumerable<MenuProductPriceDto>>
        {
            Data = result
        };
    }
}
