/*
 * Input for a settlement type: a required name, a tax-equivalent code and an optional summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

public class SettlementTypeCommandDto
{
    public string Name { get; set; } = null!;
    public short TaxEquivalentCode { get; set; }
    public string? Summary { get; set; }
}
