/*
 * Holds one product's name and totals, along with optional sale and purchase account codes at the
 * subsidiary, detail, cost center and project levels.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Base.Factor;

public class FactorProductDto
{
    public long ProductCode { get; set; }

    /// <summary>
    /// Marked null! only to satisfy nullable checks; the value is null until assigned, so whoever
    /// builds this object must set it.
    /// </summary>
    public string ProductName { get; set; } = null!;

    public long? ProductSaleSubsidiaryAccountCode { get; set; }

    public long? ProductSaleDetailAccountCode { get; set; }

    public long? ProductSaleCostCenterAccountCode { get; set; }

    public long? ProductSaleProjectAccountCode { get; set; }

    public long? ProductPurchaseSubsidiaryAccountCode { get; set; }

    public long? ProductPurchaseDetailAccountCode { get; set; }

    public long? ProductPurchaseCostCenterAccountCode { get; set; }

    public long? ProductPurchaseProjectAccountCode { get; set; }

    public decimal SumPrice { get; set; }

    public decimal SumPriceCurrency { get; set; }
}
