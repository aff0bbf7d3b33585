/*
 * Command form of one receipt line: a summary, an amount, an optional currency code and rate, and
 * slots for a cash, bank, incoming cheque or income leg. It also has tracking fields and a
 * nullable Code. Nothing here limits how many legs are set.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public sealed class ReceiptItemCommandDto
{
    public string Summary { get; set; }

    public decimal Amount { get; set; }

    public long? CurrencyTypeCode { get; set; }

    public decimal? CurrencyRate { get; set; }

    public ReceiptItemCashCommandDto Cash { get; set; }

    public ReceiptItemBankCommandDto Bank { get; set; }

    public ReceiptItemChequeCommandDto ChequeIn { get; set; }
    
    public ReceiptItemIncomeCommandDto Income { get; set; }

    public string TrackingCode { get; set; }

    public string TrackingDate { get; set; }

    public long? Code { get; set; }
}
