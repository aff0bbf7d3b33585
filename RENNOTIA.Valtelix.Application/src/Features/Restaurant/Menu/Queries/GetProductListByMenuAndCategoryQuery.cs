/*
 * Prices the products of one category in an active menu, optionally filtered by product code and
 * name, and also computes Fi for each product. The handler walks a chain: find the active menu,
 * load it with its categories, find the requested category, load that category's products, price
 * them in one call, then copy the prices back and compute Fi. A failure at any step leaves the
 * result empty.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

public class GetProductListByMenuAndCategoryQuery : IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
	public short MenuCode { get; set; }
	public short CategoryCode { get; set; }
	/// <summary>
	/// Together with ProductName, passed to the category repository as a filter on the products
	/// returned.
	/// </summary>
	public long? ProductCode { get; set; }
	public string ProductName { get; set; }
}

public sealed class GetProductListByMenuAndCategoryQueryHandler : IRequestHandler<GetProductListByMenuAndCategoryQuery, BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly IMediator _mediator;
	/// <summary>
	/// Used only to compute Fi for each priced product.
	/// </summary>
	private readonly IPriceCalculatorService _calculatePriceService;

	public GetProductListByMenuAndCategoryQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, IPriceCalculatorService calculatePriceService)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mediator = mediator;
		_calculatePriceService = calculatePriceService;
	}

	public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>> Handle(GetProductListByMenuAndCategoryQuery request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// Only an active menu with the requested code passes this filter, and no match leaves the
		// result empty.
		var activeMenus = await unitOfWork.MenuRepository.GetAllAsync($"WHERE IsActive=1 AND Code={request.MenuCode}");
		var activeMenu = activeMenus.Result.FirstOrDefault();
		var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);

		var result = new List<MenuProductPriceDto>();
		if (activeMenu != null)
		{
			// Read again by code to get the categories, which the header row from the active-menu
			// lookup does not provide.
			var menu = await unitOfWork.MenuRepository.GetMenuIncludeCategoryAsync(activeMenu.Code);
			// A missing menu or one with no categories returns an empty list.
			if (menu is not null && menu.Categories.Any())
			{
				// The category must belong to this menu. A code from another menu finds nothing
				// and returns an empty list.
				var menuCategory = menu.Categories.FirstOrDefault(c => c.Code == request.CategoryCode);
				if (menuCategory is not null)
				{
					var tempResult = new List<MenuProductPriceDto>();
					// Category name and thumbnail come from the menu's category, while each
					// product's own fields come from the repository row.
					foreach (var item in (await unitOfWork.MenuCategoryRepository.GetAsync(menuCategory.Code, productCode: request.ProductCode, productName: request.ProductName, menuCode: request.MenuCode)).Products)
						tempResult.Add(new MenuProductPriceDto
						{
							Color = item.Color,
							Code = item.Code,
							PropertyCode = item.PropertyCode,
							Name = item.Name,
							UnitCode = item.UnitCode,
							CategoryCode = menuCategory.Code,
							TaxInPrice = item.TaxInPrice,
							ProductNature = item.NatureCode,
							MenuCode = menu.Code,
							Id = item.Id,
							CategoryName = menuCategory.Name,
							PicThumbName = menuCategory.PicThumbName,
							HasAutoOpenModifier = item.HasAutoOpenModifier
						});

					// The price-list type comes from the menu loaded with categories, and every
					// product of the category is priced in one call.
					var prices = (await _mediator.Send(new CalculateProductPriceQuery()
					{
						PriceListTypeCode = menu.PriceListTypeCode,
						Date = DateTime.Now,
						DocumentTypeCode = documentType.Code.ToInt(),
						Products = tempResult.Select(x => new ProductPriceParamDto { Code = x.Code, PropertyCode = x.PropertyCode, UnitCode = x.UnitCode })
					}, cancellationToken)).Data;

					foreach (var temp in tempResult)
					{
						// First throws when no price row matches a product's code, unit and
						// property. Duplicate matches resolve to the earliest row.
						var price = prices.First(x => x.Code == temp.Code && x.UnitCode == temp.UnitCode && x.PropertyCode == temp.PropertyCode);
						temp.Discount = price.Discount;
						temp.DiscountIsPercent = price.DiscountIsPercent;
						temp.Price = price.Price;
						temp.Tax = price.Tax;
						temp.Toll = price.Toll;
						// Only this query fills Fi. The second argument is always 0 here, and the quantity is one.
						temp.Fi = _calculatePriceService.CalculateFi(price.Price, 0, temp.Discount, temp.DiscountIsPercent, temp.Tax, temp.Toll, temp.TaxInPrice, 1);
					}
					result.AddRange(tempResult);
				}
			}
		}

		// Empty when the menu is inactive or missing, when it has no categories, or when it lacks
		// the requested category.
		return new BaseCommandResponse<IEnumerable<MenuProductPriceDto>>() { Data = result };
	}
}
