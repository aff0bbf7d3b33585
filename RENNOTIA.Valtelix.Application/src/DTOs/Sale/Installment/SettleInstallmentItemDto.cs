/*
 * Describes the settling of one installment amount by cash, bank or incoming cheque, with each
 * method in its own class.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;

public class SettleInstallmentItemParamDto
{
    public decimal Amount { get; set; }
    /// <summary>
    /// Each payment part is nullable, and the class neither requires one of them nor limits how
    /// many are set.
    /// </summary>
    public SettleInstallmentItemCashParamDto? Cash { get; set; }
    public SettleInstallmentItemBankParamDto? Bank { get; set; }
    public SettleInstallmentItemChequeParamDto? ChequeIn { get; set; }
}

public class SettleInstallmentItemCashParamDto
{
    public long CashDeskCode { get; set; }
    public string TrackingCode { get; set; }
}

public class SettleInstallmentItemBankParamDto
{
    public long BankAccountCode { get; set; }
    public string TrackingCode { get; set; }
}

public class SettleInstallmentItemChequeParamDto
{
    /// <summary>
    /// Cheques carry a cash desk code, as cash payments do, and their Date may be null.
    /// </summary>
    public long CashDeskCode { get; set; }
    public string Number { get; set; }
    public string BankName { get; set; }
    public string SayadId { get; set; }
    public string PhoneNo { get; set; }
    public DateTime? Date { get; set; }
    public string Summary { get; set; }
}
