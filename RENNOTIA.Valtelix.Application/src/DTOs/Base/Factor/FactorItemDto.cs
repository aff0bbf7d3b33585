/*
 * Describes document line items. FactorItemLiteDto holds product, unit, store and quantity.
 * FactorItemDto extends it with one extra text field, so the full form can be passed wherever the
 * lite one is expected.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorItemDto : FactorItemLiteDto
{
    public string? SummeryRiz01 { get; set; }
}

public class FactorItemLiteDto
{
    public long Code { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string? ProductName { get; set; }
    public string? ProductId { get; set; }
    public long UnitCode { get; set; }
    public string? UnitName { get; set; }
    public long StoreCode { get; set; }
    public string? StoreName { get; set; }
    public decimal Qty { get; set; }
    public long? InCode { get; set; }
}
