/*
 * Adds a statement code, two string date bounds, an optional link flag and a criteria string to
 * the inherited action footer fields.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

public sealed class BankStatementItemActionVm : ActionFooterVm
{
    public long BankStatementCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string? SelectionCriteria { get; set; }
}
