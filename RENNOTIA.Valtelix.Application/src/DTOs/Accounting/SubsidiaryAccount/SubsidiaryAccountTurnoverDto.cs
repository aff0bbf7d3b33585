/*
 * Holds a subsidiary account's turnover and balance totals plus the codes and names of its group
 * and ledger accounts. Column attributes name the key data columns, and Print attributes bind most
 * other fields to two named reports.
 */
using RENNOTIA.Valtelix.Application.Attribute;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

public sealed class SubsidiaryAccountTurnoverDto
{
    [Column("Code")]
    public long Code { get; set; }

    [Column("Name")]
    public string Name { get; set; }

    /// <summary>
    /// In the second report this code goes under a different column name than the one the
    /// ledger-level turnover type uses for its group code.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"Code_Group\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"GCode\"}]")]
    public long GroupAccountCode { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"NameGroup\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"GName\"}]")]
    public string GroupAccountName { get; set; }

    /// <summary>
    /// LedgerAccountCode carries no Print attribute, unlike the other non-key fields, and
    /// LedgerAccountName is listed only for the second report.
    /// </summary>
    public long LedgerAccountCode { get; set; }

    [Print("[{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"KName\"}]")]
    public string LedgerAccountName { get; set; }

    /// <summary>
    /// The four amounts are listed for both reports, each under that report's own column name.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"Gr_Badahkar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Badahkar\"}]")]
    public decimal DebitTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"Gr_Bestankar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Bastankar\"}]")]
    public decimal CreditTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"Mondeh_Bed\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbD\"}]")]
    public decimal DebitBalance { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL33\",\"ColumnName\":\"Mondeh_Bes\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbS\"}]")]
    public decimal CreditBalance { get; set; }
}
