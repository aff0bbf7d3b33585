/*
 * Input for a tax rate: its YearMonth span, summary and brackets, without the Code or RegDateLocal
 * that the header carries.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;

public class TaxRateParamDto
{
    public int StartYearMonth { get; set; }

    public int EndYearMonth { get; set; }

    public string Summary { get; set; }

    public IEnumerable<TaxRateDetailParamDto> Details { get; set; }
}
