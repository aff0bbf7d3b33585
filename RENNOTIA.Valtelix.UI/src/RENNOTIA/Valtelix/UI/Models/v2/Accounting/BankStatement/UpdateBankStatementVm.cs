/*
 * Matches CreateBankStatementVm field for field, with one extra leading Code property.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class UpdateBankStatementVm
{
    /// <summary>
    /// Being a plain long, Code reads as 0 when left unset.
    /// </summary>
    public long Code { get; set; }
    public long SubsidiaryAccountCode { get; set; }
    public long BankDetailAccountCode { get; set; }
    public decimal PreviousBalance { get; set; }
    public string? StartDateLocal { get; set; }
    public bool IsFileOnly { get; set; }
    public bool IsReverseDateTime { get; set; }
}
