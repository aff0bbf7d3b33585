/*
 * Currency type input with the same fields as CurrencyTypeDto, minus Code.
 */
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType.Params;

public class CurrencyTypeParamDto
{
    public string Name { get; set; } = null!;

    public bool IsBase { get; set; }

    public string? Summary { get; set; }

    public int DecimalCount { get; set; }

    public string? TaxEquivalentCode { get; set; }
}
