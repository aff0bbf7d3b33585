/*
 * Header of a tax rate: a StartYearMonth to EndYearMonth span, a summary, and RegDateLocal kept as
 * text.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;

public class TaxRateHeaderDto
{
    public int Code { get; set; }

    public string RegDateLocal { get; set; }

    public int StartYearMonth { get; set; }

    public int EndYearMonth { get; set; }

    public string Summary { get; set; }
}
