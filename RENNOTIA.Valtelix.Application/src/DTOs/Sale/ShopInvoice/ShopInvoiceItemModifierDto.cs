namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

/// <summary>
/// A modifier attached to an invoice line, with its own price.
/// </summary>
public class ShopInvoiceItemModifierDto
{
    public short Code { get; set; }
    public string Name { get; set; } = null!;
    public decimal Price { get; set; }
}
