/*
 * Sealed read model of a settlement type. It adds Code and TaxEquivalentName to the command
 * fields.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

public sealed class SettlementTypeDto
{
    public long Code { get; set; }
    public string Name { get; set; } = null!;
    public string? Summary { get; set; }
    public short TaxEquivalentCode { get; set; }
    public string? TaxEquivalentName { get; set; }
}
