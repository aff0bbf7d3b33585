/*
 * Returns a settlement type with its code, its tax-equivalent code and a TaxEquivalentName string.
 * It is sealed, so no class derives from it.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

public sealed class SettlementTypeDto
{
    public long Code { get; set; }
    public string? Name { get; set; }
    public string? Summary { get; set; }
    public short TaxEquivalentCode { get; set; }
    public string? TaxEquivalentName { get; set; }

}
