/*
 * One shop payment line with only cash and bank slots and no subsidiary, cost center or project
 * codes. CashFlowCode is non-nullable, so it reads as zero when unset.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;

public class ShopPaymentItemParamDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public decimal? CurrencyRate { get; set; }

    public ShopPaymentItemCashParamDto Cash { get; set; }

    public ShopPaymentItemBankParamDto Bank { get; set; }

    public short CashFlowCode { get; set; }

    public long? Code { get; set; }

    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }
}
