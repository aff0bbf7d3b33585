/*
 * Holds a ledger account's turnover and balance totals together with its group account's code and
 * name. Column attributes name the key data columns, and Print attributes bind every other
 * property to one column in each of two named reports.
 */
using RENNOTIA.Valtelix.Application.Attribute;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;

public sealed class LedgerAccountTurnoverDto
{
    /// <summary>
    /// Column fixes the data column names of Code and Name independently of the property names.
    /// </summary>
    [Column("Code")]
    public long Code { get; set; }

    [Column("Name")]
    public string Name { get; set; }
    
    /// <summary>
    /// The group code and name are listed for both reports, so the group appears alongside each
    /// ledger row there.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"Code_Group\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Code_Group\"}]")]
    public long GroupAccountCode { get; set; }    
    
    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"NameGroup\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"GName\"}]")]
    public string GroupAccountName { get; set; }

    /// <summary>
    /// The four amounts follow the same two-report pattern, each under that report's own column
    /// name.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"Gr_Badahkar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Badahkar\"}]")]
    public decimal DebitTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"Gr_Bestankar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Bastankar\"}]")]
    public decimal CreditTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"Mondeh_Bed\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbD\"}]")]
    public decimal DebitBalance { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL22\",\"ColumnName\":\"Mondeh_Bes\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbS\"}]")]
    public decimal CreditBalance { get; set; }
}
