/*
 * Returns a page of warehouse document items. Besides FilterModel's Filter, Sort and PageNo, the
 * query filters by date range, document type, serials, cancellation, sale flag, tracking code and
 * fiscal year. The handler passes all of these to GetAllItemsAsync and then changes each returned
 * item in place. Money fields are rounded to the item's currency decimal count, and MainPrice is
 * recomputed for products whose tax is included in the price. DocumentDateLocal is set from
 * DocumentDate through GetSystemDate.
 */
using System;

using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocumentItem.Queries;

public class GetAllWareHouseDocumentItemQuery : FilterModel
                                          , IRequest<BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>>
{
    public DateTime? FromDate { get; set; }
    
    public DateTime? ToDate { get; set; }
    
    public int? DocumentTypeCode { get; set; }
    
    /// <summary>
    /// Nullable filters left unset reach the repository as null. FiscalYear is non-nullable, so a
    /// request that does not set it arrives with 0.
    /// </summary>
    public IEnumerable<long>? Serials { get; set; }

    public bool? IsCanceled { get; set; }
    
    public bool? IsSaleDocument { get; set; }
    
    public string? TrackingCode { get; set; }
    public short FiscalYear { get; set; }
}


internal sealed class GetAllWareHouseDocumentItemQueryHandler : IRequestHandler<GetAllWareHouseDocumentItemQuery, BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>>
{
    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllWareHouseDocumentItemQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    #endregion


    public async Task<BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>> Handle(GetAllWareHouseDocumentItemQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var data = await unitOfWork.WareHouseDocumentRepository.GetAllItemsAsync(request.IsSaleDocument, request.Serials, request.FromDate, request.ToDate, request.DocumentTypeCode, request.IsCanceled,
                                                                                 request.TrackingCode, request.FiscalYear, request.Filter, request.Sort, request.PageNo);

        foreach (var item in data.Result)
        {
            // Each amount is rounded to the currency's decimal count: SumPrice 1234.5678 with
            // CurrencyTypeDecimalCount 2 becomes 1234.57. Math.Round on decimal uses banker's
            // rounding by default, so 0.125 at 2 places gives 0.12.
            item.SumPrice = Math.Round(item.SumPrice.ToDecimal(), item.CurrencyTypeDecimalCount);
            item.Tax = Math.Round(item.Tax.ToDecimal(), item.CurrencyTypeDecimalCount);
            item.Toll = Math.Round(item.Toll.ToDecimal(), item.CurrencyTypeDecimalCount);
            item.Discount = Math.Round(item.Discount.ToDecimal(), item.CurrencyTypeDecimalCount);
            item.ValueAdded = Math.Round(item.ValueAdded.ToDecimal(), item.CurrencyTypeDecimalCount);
            item.NetPrice = Math.Round(item.NetPrice.ToDecimal(), item.CurrencyTypeDecimalCount);
            // For products whose tax is not included in the price, MainPrice stays as the
            // repository returned it.
            if (item.ProductTaxInPrice)
            {
                // This runs after the rounding above, so it uses the rounded SumPrice, and tax and
                // toll are treated as percentages. For example, SumPrice 1000 with ProductTax 9
                // and ProductToll 1 gives 1000 / 100 * 10 = 100. With Qty 4, MainPrice becomes
                // (100 + 1000) / 4 = 275.
                var tax = item.SumPrice / 100 * (item.ProductTax + item.ProductToll);
                item.MainPrice = Math.Round((tax + item.SumPrice).ToDecimal() / item.Qty, item.CurrencyTypeDecimalCount);
            }
            item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<WareHouseDocumentItemLongDto>>
        {
            Data = data,
        };

    }
}
