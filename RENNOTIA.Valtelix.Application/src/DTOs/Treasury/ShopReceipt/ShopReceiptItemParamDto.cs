/*
 * One shop receipt line with only cash and bank slots, an optional currency code and rate, and
 * tracking fields. Code is nullable, and CashFlowCode is non-nullable, so it reads as zero when
 * unset.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;

public class ShopReceiptItemParamDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public decimal? CurrencyRate { get; set; }

    public ShopReceiptItemCashParamDto Cash { get; set; }

    public ShopReceiptItemBankParamDto Bank { get; set; }
    
    public short CashFlowCode { get; set; }

    public long? Code { get; set; }

    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }
}
