namespace RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

/// <summary>
/// Holds the discount, tax and toll figures, all decimals, for one code.
/// </summary>
public class OrderingSettlementDiscountParamDto
{
    public long Code { get; set; }
    public decimal Discount { get; set; }
    public decimal Tax { get; set; }
    public decimal Toll { get; set; }
}
