/*
 * Describes one payment line: amount, optional currency, tracking code and date, and one nested
 * object for each source kind (cash desk, bank account, wallet, outgoing cheque or cost). Each
 * nested form names its source code and the correspondent and subsidiary account it pays to, with
 * optional cost center and project codes. Any of the five nested references may be null.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Payment;

public class PaymentItemVm
{
    public string Summary { get; set; }
    public decimal Amount { get; set; }
    public long? CurrencyTypeCode { get; set; }
    public decimal? CurrencyRate { get; set; }
    public PaymentItemCashVm Cash { get; set; }
    public PaymentItemBankVm Bank { get; set; }
    public PaymentItemWalletVm Wallet { get; set; }
    public PaymentItemChequeVm ChequeOut { get; set; }
    public PaymentItemCostVm Cost { get; set; }
    public long? Code { get; set; }
    public string TrackingCode { get; set; }
    public string TrackingDate { get; set; }
}

/// <summary>
/// Cash desk source: FromCashDeskCode and both required To codes are non-null longs, so they read 0
/// if omitted; the cost center and project targets are optional.
/// </summary>
public class PaymentItemCashVm
{
    public long FromCashDeskCode { get; set; }
    public long ToCorrespondentCode { get; set; }
    public long ToSubsidiaryAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
}

/// <summary>
/// Bank account source, shaped like the cash form but with an optional Commission.
/// </summary>
public class PaymentItemBankVm
{
    public long FromBankAccountCode { get; set; }
    public long ToCorrespondentCode { get; set; }
    public long ToSubsidiaryAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
    public decimal? Commission { get; set; }
}

/// <summary>
/// Wallet source, shaped like the cash form with FromWalletCode in place of the cash desk.
/// </summary>
public class PaymentItemWalletVm
{
    public long FromWalletCode { get; set; }
    public long ToCorrespondentCode { get; set; }
    public long ToSubsidiaryAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
}

/// <summary>
/// Outgoing cheque drawn from a cheque book; it carries the number, SayadId and local date as
/// strings, along with a ChequeType.
/// </summary>
public class PaymentItemChequeVm
{
    public long FromChequeBookCode { get; set; }
    public long ToCorrespondentCode { get; set; }
    public long ToSubsidiaryAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
    public string Number { get; set; }
    public string SayadId { get; set; }
    public string DateLocal { get; set; }
    public Application.Enums.Treasury.ChequeType Type { get; set; }
}

/// <summary>
/// Cost line: unlike the other item forms, the required subsidiary account sits on the From side,
/// and detail account codes appear on both sides. CostTypeCode is required and Commission is
/// optional.
/// </summary>
public class PaymentItemCostVm
{
    public long CostTypeCode { get; set; }
    public long? ToDetailAccountCode { get; set; }
    public long? ToCostCenterAccountCode { get; set; }
    public long? ToProjectAccountCode { get; set; }
    public long FromSubsidiaryAccountCode { get; set; }
    public long? FromDetailAccountCode { get; set; }
    public long? FromCostCenterAccountCode { get; set; }
    public long? FromProjectAccountCode { get; set; }
    public decimal? Commission { get; set; }
}
