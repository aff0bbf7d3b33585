/*
 * Header fields inherited from TaxRateHeaderDto plus the list of brackets.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;

public sealed class TaxRateDto : TaxRateHeaderDto
{
    public IEnumerable<TaxRateDetailDto> Details { get; set; }
}
