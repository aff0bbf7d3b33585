/*
 * Returns priced products for one active menu, optionally narrowed to given product codes, with
 * images loaded when asked. The handler first looks for an active menu with the requested code. If
 * there is none, it returns an empty list. If there is one, it loads the menu's product rows,
 * prices them in a single call using the menu's price-list type, and copies the price fields back
 * by product code, unit code and property code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

[Cached(3600)]
public class GetProductInMenuQuery : IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
	public short MenuCode { get; set; }
	/// <summary>
	/// The list is handed to the repository unchanged together with the menu code, which uses it to
	/// choose the product rows.
	/// </summary>
	public List<long?> ProductCodes { get; set; }
	/// <summary>
	/// Passed to the repository. PicThumb on each result is copied from the row it returns.
	/// </summary>
	public bool LoadImage { get; set; } = false;
}

public sealed class GetProductInMenuQueryHandler : IRequestHandler<GetProductInMenuQuery, BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly IMediator _mediator;

	public GetProductInMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mediator = mediator;
	}

	public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>> Handle(GetProductInMenuQuery request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		var activeMenu = new MenuHeaderDto();

		// The filter combines IsActive=1 with the requested code, so an inactive menu yields no
		// rows.
		var activeMenus = await unitOfWork.MenuRepository.GetAllAsync($"WHERE IsActive=1 AND Code={request.MenuCode}");
		// FirstOrDefault gives null when no active menu matched, and the handler then returns an
		// empty list.
		activeMenu = activeMenus.Result.FirstOrDefault();

		var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);
		var result = new List<MenuProductPriceDto>();

		if (activeMenu != null)
		{
			var tempResult = new List<MenuProductPriceDto>();
			// CategoryName and PicThumbName are set to empty strings, while Units and PicThumb
			// come from the repository rows.
			foreach (var item in await unitOfWork.MenuCategoryRepository.GetProductsByMenuAsync(null, request.ProductCodes, request.MenuCode, request.LoadImage))
				tempResult.Add(new MenuProductPriceDto
				{
					Color = item.Color,
					Code = item.Code,
					PropertyCode = item.PropertyCode,
					Name = item.Name,
					UnitCode = item.UnitCode,
					CategoryCode = item.CategoryCode,
					TaxInPrice = item.TaxInPrice,
					ProductNature = item.NatureCode,
					MenuCode = activeMenu.Code,
					Id = item.Id,
					CategoryName = "",
					PicThumbName = "",
					HasAutoOpenModifier = item.HasAutoOpenModifier,
					PicThumb = item.PicThumb,
					Units = item.Units
				});

			// One price call covers all products, using the active menu's price-list type and the
			// current time.
			var prices = (await _mediator.Send(new CalculateProductPriceQuery()
			{
				PriceListTypeCode = activeMenu.PriceListTypeCode,
				Date = DateTime.Now,
				DocumentTypeCode = documentType.Code.ToInt(),
				Products = tempResult.Select(x => new ProductPriceParamDto { Code = x.Code, PropertyCode = x.PropertyCode, UnitCode = x.UnitCode })
			}, cancellationToken)).Data;

			foreach (var temp in tempResult)
			{
				// First throws when the calculation returns no row for a product's code, unit and
				// property combination. When several rows match, the earliest is used.
				var price = prices.First(x => x.Code == temp.Code && x.UnitCode == temp.UnitCode && x.PropertyCode == temp.PropertyCode);
				temp.Discount = price.Discount;
				temp.DiscountIsPercent = price.DiscountIsPercent;
				temp.Price = price.Price;
				temp.Tax = price.Tax;
				temp.Toll = price.Toll;
			}
			result.AddRange(tempResult);
		}

		return new BaseCommandResponse<IEnumerable<MenuProductPriceDto>>() { Data = result };
	}
}
