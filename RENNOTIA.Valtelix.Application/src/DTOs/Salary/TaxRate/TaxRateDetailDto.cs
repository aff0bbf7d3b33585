/*
 * One bracket running from FromAmount to ToAmount at Rate, linked to its parent header through
 * TaxRateCode.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;

public class TaxRateDetailDto
{
    public int Code { get; set; }

    public decimal FromAmount { get; set; }

    public decimal ToAmount { get; set; }

    public decimal Rate { get; set; }

    public int TaxRateCode { get; set; }
}
