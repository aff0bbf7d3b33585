/*
 * Describes one receipt line. It mirrors the payment line with the direction reversed: money comes
 * from a correspondent and subsidiary account into a cash desk or bank account. Nested objects
 * cover cash, bank, incoming cheque and income, and any of the four may be null.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Receipt;

public class ReceiptItemVm
{
    public string Summary { get; set; }
    public decimal Amount { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public ReceiptItemCashVm Cash { get; set; }
    public ReceiptItemBankVm Bank { get; set; }
    public ReceiptItemChequeVm ChequeIn { get; set; }
    public ReceiptItemIncomeVm Income { get; set; }
    public long? Code { get; set; }
    public string TrackingCode { get; set; }
    public string TrackingDate { get; set; }
}

/// <summary>
/// The required codes are non-null longs and read 0 if omitted; the cost center and project sources
/// are optional.
/// </summary>
public class ReceiptItemCashVm
{
    public long ToCashDeskCode { get; set; }
    public long FromCorrespondentCode { get; set; }
    public long FromSubsidiaryAccountCode { get; set; }
    public long? FromCostCenterAccountCode { get; set; }
    public long? FromProjectAccountCode { get; set; }
}

/// <summary>
/// Bank destination, shaped like the cash form; unlike the payment bank form, it has no Commission.
/// </summary>
public class ReceiptItemBankVm
{
    public long ToBankAccountCode { get; set; }
    public long FromCorrespondentCode { get; set; }
    public long FromSubsidiaryAccountCode { get; set; }
    public long? FromCostCenterAccountCode { get; set; }
    public long? FromProjectAccountCode { get; set; }
}

/// <summary>
/// Incoming cheque that lands in a cash desk through ToCashDeskCode; it adds number, SayadId, local
/// date, bank name and phone number as strings, plus a ChequeType.
/// </summary>
public class ReceiptItemChequeVm
{
    public long ToCashDeskCode { get; set; }
    public long FromCorrespondentCode { get; set; }
    public long FromSubsidiaryAccountCode { get; set; }
    public long? FromCostCenterAccountCode { get; set; }
    public long? FromProjectAccountCode { get; set; }
    public string Number { get; set; }
    public string SayadId { get; set; }
    public string DateLocal { get; set; }
    public string BankName { get; set; }
    public string PhoneNo { get; set; }
    public Application.Enums.Treasury.ChequeType Type { get; set; }
}

/// <summary>
/// Income line: the required subsidiary account sits on the To side, detail codes appear on both
/// sides, and it keeps its own tracking code and date besides the ones on ReceiptItemVm.
/// </summary>
public class ReceiptItemIncomeVm
{
    public long IncomeTypeCode { get; set; }
    public long? FromDetailAccountCode { get; set; }
    public long? FromCostCenterAccountCode { get; set; }
    public long? FromProjectAccountCode { get; set; }
    public long ToSubsidiaryAccountCode { get; set; }
    public long? ToDetailAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
    public string TrackingCode { get; set; }
    public string TrackingDate { get; set; }
}
