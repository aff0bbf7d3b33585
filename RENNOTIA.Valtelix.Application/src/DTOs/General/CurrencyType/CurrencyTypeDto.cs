/*
 * Currency type with name, decimal count, base flag, optional summary and optional tax equivalent
 * code; sealed.
 */
using RENNOTIA.Shared.Common.Models;



namespace RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;

public sealed class CurrencyTypeDto
{
    public long Code { get; set; }

    public string Name { get; set; } = null!;

    public int DecimalCount { get; set; }

    public bool IsBase { get; set; }

    public string? Summary { get; set; }

    public string? TaxEquivalentCode { get; set; }
}
