/*
 * Counterpart of ReceiptItemCommandDto. It holds the currency code, name and rate as non-nullable
 * values, adds BaseAmount beside Amount, uses the detail forms of the four legs, and adds a
 * nullable CashFlowCode. Code is non-nullable here, so an unset value reads as zero.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public sealed class ReceiptItemDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public decimal BaseAmount { get; set; }

    public long CurrencyTypeCode { get; set; }

    public string CurrencyTypeName { get; set; }

    public decimal CurrencyRate { get; set; }

    public ReceiptItemCashDto Cash { get; set; }

    public ReceiptItemBankDto Bank { get; set; }

    public ReceiptItemChequeDto ChequeIn { get; set; }
    
    public ReceiptItemIncomeDto Income { get; set; }

    public long Code { get; set; }

    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }

    public short? CashFlowCode { get; set; }
}
