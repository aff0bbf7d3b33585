/*
 * Carries one detail account's turnover and balance figures for reporting, with Print attributes
 * binding properties to columns of named reports. Each attribute argument is a JSON array of
 * report and column pairs, so one property can feed several reports. Code, Name and LatinName
 * carry no Print attribute.
 */
using RENNOTIA.Valtelix.Application.Attribute;
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;

public sealed class DetailAccountTurnoverDto
{
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>       
    public long Code { get; set; }
    /// <summary>
    /// نام حساب تفصیل
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// نام لاتین حساب تفصیل
    /// </summary>
    public string LatinName { get; set; }
    /// <summary>
    /// شماره حساب تفصیل
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"Id\"}]")]
    public long Id { get; set; }
    /// <summary>
    /// Both turnover figures, like Id, are listed for the first report only, while the balances and
    /// group fields below are also listed for two more reports.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"Gr_Badahkar\"}]")]
    public decimal DebitTurnover { get; set; }
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"Gr_Bestankar\"}]")]
    public decimal CreditTurnover { get; set; }

    /// <summary>
    /// To tie a property to another report, add one more object to the array, keeping the same
    /// ReportName and ColumnName shape as the existing entries.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"Mondeh_Bed\"},{\"ReportName\":\"Moroor_HSMHL55\",\"ColumnName\":\"Mondeh_Bed\"},{\"ReportName\":\"Moroor_HSMHL66\",\"ColumnName\":\"Mondeh_Bed\"}]")]
    public decimal DebitBalance { get; set; }
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"Mondeh_Bes\"},{\"ReportName\":\"Moroor_HSMHL55\",\"ColumnName\":\"Mondeh_Bes\"},{\"ReportName\":\"Moroor_HSMHL66\",\"ColumnName\":\"Mondeh_Bes\"}]")]
    public decimal CreditBalance { get; set; }

    /// <summary>
    /// GroupCode and GroupName are listed for the same three reports as the balances, under the
    /// same column names in each.
    /// </summary>
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"CodeTafsilgroup\"},{\"ReportName\":\"Moroor_HSMHL55\",\"ColumnName\":\"CodeTafsilgroup\"},{\"ReportName\":\"Moroor_HSMHL66\",\"ColumnName\":\"CodeTafsilgroup\"}]")]
    public long GroupCode { get; set; }
    [Print("[{\"ReportName\":\"Moroor_HSMHL44\",\"ColumnName\":\"NameMoain\"},{\"ReportName\":\"Moroor_HSMHL55\",\"ColumnName\":\"NameMoain\"},{\"ReportName\":\"Moroor_HSMHL66\",\"ColumnName\":\"NameMoain\"}]")]
    public string GroupName { get; set; }
}
