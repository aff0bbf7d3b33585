/*
 * Describes one invoice payment line: an amount plus optional cash, bank, outgoing-cheque and
 * incoming-cheque parts, each its own class below.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale.Invoice;

public class InvoiceTrsItemVm
{
    /// <summary>
    /// The four parts are separate nullable references, so the class allows any mix of them, or
    /// none, next to Amount.
    /// </summary>
    public decimal Amount { get; set; }

    public InvoiceTrsItemCashVm? Cash { get; set; }

    public InvoiceTrsItemBankVm? Bank { get; set; }

    public InvoiceTrsItemChequeOutVm? ChequeOut { get; set; }

    public InvoiceTrsItemChequeInVm? ChequeIn { get; set; }
}

public class InvoiceTrsItemCashVm
{
    public long CashDeskCode { get; set; }
    public string? TrackingCode { get; set; }
}

public class InvoiceTrsItemBankVm
{
    public long BankAccountCode { get; set; }
    public string? TrackingCode { get; set; }
}

public class InvoiceTrsItemChequeOutVm
{
    public long? ChequeBookCode { get; set; }

    public string? DateLocal { get; set; }

    public string? Number { get; set; }

    public string? Summary { get; set; }

    public long? Code { get; set; }
}

/// <summary>
/// Incoming cheques carry only text fields, with no code reference.
/// </summary>
public class InvoiceTrsItemChequeInVm
{
    public string? DateLocal { get; set; }

    public string? Number { get; set; }

    public string? Summary { get; set; }

    public string? BankName { get; set; }

    public string? PhoneNo { get; set; }
}
