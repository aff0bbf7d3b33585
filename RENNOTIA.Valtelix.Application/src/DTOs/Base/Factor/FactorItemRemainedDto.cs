/*
 * Reports the remaining quantity of one product in one store, with a display name beside each
 * code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorItemRemainedDto
{
    public decimal QtyRemained { get; set; }
    public long ProductCode { get; set; }
    public string? ProductName { get; set; }
    public long StoreCode { get; set; }
    public string? StoreName { get; set; }
}
