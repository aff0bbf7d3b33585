/*
 * Builds the priced product list for menu display. Menu product rows are grouped by price-list
 * type, and each group gets one price calculation through the mediator. The returned price,
 * discount, tax and toll are copied back onto each DTO, matched by product code, unit code and
 * property code. When the request carries no menu code, service-cost and shipping-cost rows are
 * appended, each priced with price-list type 0, but only if their product codes are configured as
 * key values. The sale document type is fetched once and reused for every price request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

internal sealed class GetMenuProductsQueryHandler : IRequestHandler<GetMenuProductsQuery, BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly IMediator _mediator;

	public GetMenuProductsQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mediator = mediator;
	}

	public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>> Handle(GetMenuProductsQuery request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// The top sale document type is read once and its code goes into every price calculation
		// below, including the two extra cost rows.
		var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);

		// Grouping by PriceListTypeCode means one price call per distinct list: rows with list
		// codes 1, 1 and 2 give two groups and two calls.
		var priceListGroups = (await unitOfWork.MenuRepository.GetProductsAsync(request.Code)).GroupBy(x => x.PriceListTypeCode);
		var result = new List<MenuProductPriceDto>();

		foreach (var priceListGroup in priceListGroups)
		{
			// A fresh list per group keeps each price request limited to that group's products, so
			// prices come from the group's own list.
			var tempResult = new List<MenuProductPriceDto>();
			// PropertyCode is not set from the row here, so it keeps the DTO's default both in the
			// price request and in the match below.
			foreach (var item in priceListGroup.ToList())
				tempResult.Add(new MenuProductPriceDto
				{
					Color = item.ProductColor,
					Code = item.ProductCode,
					Name = item.ProductName,
					UnitCode = item.ProductUnitCode,
					CategoryCode = item.CategoryCode,
					TaxInPrice = item.ProductTaxInPrice,
					ProductNature = item.ProductNatureCode,
					MenuCode = item.Code,
					Id = item.ProductId,
					CategoryName = item.CategoryName,
					PicThumbName = item.CategoryPicThumbName
				});

			// The group key picks the price list, and DateTime.Now fixes the prices as of the
			// moment the request is handled.
			var prices = (await _mediator.Send(new CalculateProductPriceQuery()
			{
				PriceListTypeCode = priceListGroup.Key,
				Date = DateTime.Now,
				DocumentTypeCode = documentType.Code.ToInt(),
				Products = tempResult.Select(x => new ProductPriceParamDto { Code = x.Code, PropertyCode = x.PropertyCode, UnitCode = x.UnitCode })
			}, cancellationToken)).Data;

			foreach (var temp in tempResult)
			{
				// First throws when no price row matches, so the calculation must return a row for
				// every code, unit and property combination sent. If several rows match, the
				// earliest one wins.
				var price = prices.First(x => x.Code == temp.Code && x.UnitCode == temp.UnitCode && x.PropertyCode == temp.PropertyCode);
				temp.Discount = price.Discount;
				temp.DiscountIsPercent = price.DiscountIsPercent;
				temp.Price = price.Price;
				temp.Tax = price.Tax;
				temp.Toll = price.Toll;
			}
			// Groups are appended in grouping order, so the result lists products list by list.
			result.AddRange(tempResult);
		}

		// The service and shipping cost rows are added only when no menu code was requested.
		if (request.Code == null)
		{
			// The product code is read as a configured key value. The row is added only when that
			// value converts to a positive number.
			var serviceCostProductCode = (await _mediator.Send(new GetKeyValueQuery { Key = "MelroriaServiceCostProductCode" })).Data.ToLong(-1);
			if (serviceCostProductCode > 0)
			{
				var serviceCostProduct = await unitOfWork.ProductRepository.GetLiteAsync(serviceCostProductCode);
				var prices = (await _mediator.Send(new CalculateProductPriceQuery()
				{
					PriceListTypeCode = 0,
					Date = DateTime.Now,
					DocumentTypeCode = documentType.Code.ToInt(),
					Products = [new ProductPriceParamDto { Code = serviceCostProduct.Code, UnitCode = serviceCostProduct.UnitCode }]
				})).Data;

				// Price, discount, tax and toll are taken from the first price row.
				result.Add(new MenuProductPriceDto()
				{
					Price = prices.First().Price,
					Code = serviceCostProduct.Code,
					Name = serviceCostProduct.Name,
					UnitCode = serviceCostProduct.UnitCode,
					TaxInPrice = serviceCostProduct.TaxInPrice,
					ProductNature = serviceCostProduct.Nature,
					Discount = prices.First().Discount,
					DiscountIsPercent = prices.First().DiscountIsPercent,
					Tax = prices.First().Tax,
					Toll = prices.First().Toll,
				});
			}

			// The shipping cost row follows the same steps as the service cost row, with its own
			// key.
			var shippingCostProductCode = (await _mediator.Send(new GetKeyValueQuery { Key = "MelroriaShippingCostProductCode" })).Data.ToLong(-1);
			if (shippingCostProductCode > 0)
			{
				var serviceCostProduct = await unitOfWork.ProductRepository.GetLiteAsync(shippingCostProductCode);
				var prices = (await _mediator.Send(new CalculateProductPriceQuery()
				{
					PriceListTypeCode = 0,
					Date = DateTime.Now,
					DocumentTypeCode = documentType.Code.ToInt(),
					Products = [new ProductPriceParamDto { Code = serviceCostProduct.Code, UnitCode = serviceCostProduct.UnitCode }]
				})).Data;

				// Cost rows carry no category, menu code, Id or color, so they appear without
				// those fields.
				result.Add(new MenuProductPriceDto()
				{
					Price = prices.First().Price,
					Code = serviceCostProduct.Code,
					Name = serviceCostProduct.Name,
					UnitCode = serviceCostProduct.UnitCode,
					TaxInPrice = serviceCostProduct.TaxInPrice,
					ProductNature = serviceCostProduct.Nature,
					Discount = prices.First().Discount,
					DiscountIsPercent = prices.First().DiscountIsPercent,
					Tax = prices.First().Tax,
					Toll = prices.First().Toll
				});
			}
		}

		return new BaseCommandResponse<IEnumerable<MenuProductPriceDto>>() { Data = result };
	}
}
