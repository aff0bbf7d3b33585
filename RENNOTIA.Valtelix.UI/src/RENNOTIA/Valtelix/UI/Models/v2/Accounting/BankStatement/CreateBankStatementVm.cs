/*
 * Holds two account codes, a decimal previous balance, a start date string and two boolean flags,
 * which read as false when unset.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class CreateBankStatementVm
{
    public long SubsidiaryAccountCode { get; set; }
    public long BankDetailAccountCode { get; set; }
    public decimal PreviousBalance { get; set; }
    public string? StartDateLocal { get; set; }
    public bool IsFileOnly { get; set; }
    public bool IsReverseDateTime { get; set; }
}
