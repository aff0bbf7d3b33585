/*
 * Returns warehouse document items matching optional date, type, serial, cancel, sale and tracking
 * filters within a fiscal year. The repository supplies a page of items. Each item's money fields
 * are then rounded in place to its currency's decimal count, a tax-inclusive unit price is derived
 * where the product's tax is in the price, and a local document date is set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocumentItem.Queries;

public class GetAllWareHouseDocumentItemQuery : FilterModel,
	IRequest<
		BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>>
{
	public DateTime? FromDate { get; set; }
	public DateTime? ToDate { get; set; }
	public int? DocumentTypeCode { get; set; }
	public IEnumerable<long>? Serials { get; set; }
	public bool? IsCanceled { get; set; }
	public bool? IsSaleDocument { get; set; }
	public string? TrackingCode { get; set; }
	/// <summary>
	/// FiscalYear is non-nullable, so an omitted value reaches the repository as 0.
	/// </summary>
	public short FiscalYear { get; set; }
}

internal sealed class GetAllWareHouseDocumentItemQueryHandler(
	IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetAllWareHouseDocumentItemQuery,
		BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>>
{
	public async Task<BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>> Handle(
		GetAllWareHouseDocumentItemQuery request, CancellationToken cancellationToken)
	{
		// Arguments follow the repository's order, not the property order: IsSaleDocument comes
		// first, and FiscalYear comes before the paging values.
		var result = await unitOfWorkContext.GetUnitOfWork().WareHouseDocumentRepository.GetAllItemsAsync(
			request.IsSaleDocument,
			request.Serials,
			request.FromDate,
			request.ToDate,
			request.DocumentTypeCode,
			request.IsCanceled,
			request.TrackingCode,
			request.FiscalYear,
			request.Filter,
			request.Sort, request.PageNo);

		foreach (var item in result.Result)
		{
			// Each amount is converted with ToDecimal and rounded with Math.Round, which rounds
			// midpoints to even. With CurrencyTypeDecimalCount 2, for example, 12.345 becomes
			// 12.34.
			item.SumPrice = Math.Round(((decimal?)item.SumPrice).ToDecimal(), item.CurrencyTypeDecimalCount);
			item.Tax = Math.Round(((decimal?)item.Tax).ToDecimal(), item.CurrencyTypeDecimalCount);
			item.Toll = Math.Round(((decimal?)item.Toll).ToDecimal(), item.CurrencyTypeDecimalCount);
			item.Discount = Math.Round(((decimal?)item.Discount).ToDecimal(), item.CurrencyTypeDecimalCount);
			item.ValueAdded = Math.Round(((decimal?)item.ValueAdded).ToDecimal(), item.CurrencyTypeDecimalCount);
			item.NetPrice = Math.Round(((decimal?)item.NetPrice).ToDecimal(), item.CurrencyTypeDecimalCount);
			if (item.ProductTaxInPrice)
			{
				// This uses the already-rounded SumPrice. For example, SumPrice 1000 with
				// ProductTax 9 and ProductToll 0 gives a taxValue of 90 and a priceWithTax of
				// 1090; with Qty 2, MainPrice is 545. The division assumes a non-zero Qty.
				var taxValue = item.SumPrice / 100 * (item.ProductTax + item.ProductToll);
				var priceWithTax = taxValue + item.SumPrice;
				item.MainPrice =
					Math.Round(((decimal?)priceWithTax).ToDecimal() /
							   item.Qty, item.CurrencyTypeDecimalCount);
			}

			// DocumentDateLocal is filled for every item from DocumentDate through GetSystemDate,
			// whether or not tax is in the price.
			item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
		}

		return new BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>> { Data = result };
	}
}
