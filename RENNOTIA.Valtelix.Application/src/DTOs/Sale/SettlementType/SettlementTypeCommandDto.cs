/*
 * Carries a settlement type to save: a name, a summary and a short tax-equivalent code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

public class SettlementTypeCommandDto
{
    public string Name { get; set; }
    public short TaxEquivalentCode { get; set; }
    public string Summary { get; set; }
}
