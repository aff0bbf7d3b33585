/*
 * Input for one bracket, without the codes that the saved bracket carries.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;

public sealed class TaxRateDetailParamDto
{
    public decimal FromAmount { get; set; }

    public decimal ToAmount { get; set; }

    public decimal Rate { get; set; }
}
