namespace RENNOTIA.Valtelix.UI.Models.v2.Accounting.BankStatement;

/// <summary>
/// Adds to the inherited Excel export fields the same five properties that
/// BankStatementItemActionVm carries.
/// </summary>
public sealed class BankStatementItemsExportExcelVm : ExportExcelVm
{
    public long BankStatementCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string? SelectionCriteria { get; set; }
}
