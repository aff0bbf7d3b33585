/*
 * Holds a group account's turnover and balance totals. Print attributes bind each amount to a
 * column in two named reports, and Column attributes give the key fields explicit data column
 * names.
 */
using RENNOTIA.Valtelix.Application.Attribute;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;

public sealed class GroupAccountTurnoverDto
{
    /// <summary>
    /// Column fixes the mapped column name, so renaming the property leaves that mapping unchanged.
    /// </summary>
    [Column("Code")]
    public long Code { get; set; }

    [Column("Name")]
    public string Name { get; set; }
    
    /// <summary>
    /// Each of the four amounts is listed for both reports, under a different column name in each.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL11\",\"ColumnName\":\"Gr_Badahkar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Badahkar\"}]")]
    public decimal DebitTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL11\",\"ColumnName\":\"Gr_Bestankar\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"Bastankar\"}]")]
    public decimal CreditTurnover { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL11\",\"ColumnName\":\"Mondeh_Bed\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbD\"}]")]
    public decimal DebitBalance { get; set; }

    [Print("[{\"ReportName\":\"Moroor_HSMHL11\",\"ColumnName\":\"Mondeh_Bes\"},{\"ReportName\":\"Gardesh_L\",\"ColumnName\":\"MbS\"}]")]
    public decimal CreditBalance { get; set; }
}
