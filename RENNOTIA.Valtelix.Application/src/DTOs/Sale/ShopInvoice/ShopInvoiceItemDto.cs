/*
 * Holds one sold invoice line: product, quantity, price breakdown, unit, store, modifiers and the
 * product's available units. ProductUnitDto comes from the Restaurant.Menu DTOs.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;

namespace RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;

public class ShopInvoiceItemDto
{
    public long Code { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string? ProductName { get; set; }
    public byte? ProductNature { get; set; }
    public decimal Qty { get; set; }
    public decimal SumPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
    /// <summary>
    /// ValueAdded and NetPrice are stored values. The class does not derive them from SumPrice,
    /// Discount, Tax or Toll.
    /// </summary>
    public decimal ValueAdded { get; set; }
    public decimal NetPrice { get; set; }
    public long UnitCode { get; set; }
    public string? Summary { get; set; }
    public long StoreCode { get; set; }
    public bool HasAutoOpenModifier { get; set; }
    /// <summary>
    /// Modifiers starts as an empty array and Units as an empty list, so unlike the null! lists
    /// elsewhere both can be enumerated without being set.
    /// </summary>
    public IEnumerable<ShopInvoiceItemModifierDto> Modifiers { get; set; } = Array.Empty<ShopInvoiceItemModifierDto>();
    public List<ProductUnitDto> Units { get; set; } = [];
}
