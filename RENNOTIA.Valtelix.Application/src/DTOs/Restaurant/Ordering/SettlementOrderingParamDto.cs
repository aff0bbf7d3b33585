/*
 * Settlement input shaped like SettlementOrderingDataDto, but its items are
 * ShopInvoiceSettlementItemParamDto.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

public class SettlementOrderingParamDto
{
    public IEnumerable<ShopInvoiceSettlementItemParamDto>? Items { get; set; }
    public decimal? TipAmount { get; set; }
}
