/*
 * Describes one lock entry by technical code and product, with a quantity and an optional integer
 * limit.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Lock;

public class LockDetailDto
{
    public int TechnicalCode { get; set; }
    public decimal Qty { get; set; }
    public string? Name { get; set; }
    public long ProductCode { get; set; }
    public int? LimitQty { get; set; }
}
