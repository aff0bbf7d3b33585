/*
 * String names for two invoice charge services, shipping and tip.
 */
namespace RENNOTIA.Valtelix.Application.Constants;

public static class InvoiceChargeConstant
{
    public const string ShippingCostService = "ShippingCostService";
    public const string TipCostService = "TipCostService";
}
