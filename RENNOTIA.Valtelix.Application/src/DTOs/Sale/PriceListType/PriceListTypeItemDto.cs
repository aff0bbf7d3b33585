/*
 * Code-and-name pair for a price list type. Name starts as null despite its non-null declaration.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;

public class PriceListTypeItemDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
}
