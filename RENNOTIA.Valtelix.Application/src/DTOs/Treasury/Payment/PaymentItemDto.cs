/*
 * Counterpart of PaymentItemCommandDto for one payment line. It adds BaseAmount and holds the
 * currency code, name and rate as non-nullable values. It has slots for the cash, bank, cheque and
 * cost legs but none for a wallet, and it adds a nullable CashFlowCode.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;

public sealed class PaymentItemDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public decimal BaseAmount { get; set; }

    public long CurrencyTypeCode { get; set; }

    public string CurrencyTypeName { get; set; }

    public decimal CurrencyRate { get; set; }

    public PaymentItemCashDto Cash { get; set; }

    public PaymentItemBankDto Bank { get; set; }

    public PaymentItemChequeDto ChequeOut { get; set; }

    public PaymentItemCostDto Cost { get; set; }

    public long Code { get; set; }

    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }

    public short? CashFlowCode { get; set; }
}
