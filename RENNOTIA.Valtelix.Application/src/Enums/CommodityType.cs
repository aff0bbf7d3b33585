namespace RENNOTIA.Valtelix.Application.Enums;

/// <summary>
/// Commodity type sent on each line of an invoice to the tax service. The value follows
/// TaxSendType.Keysan, the route these lines go by.
/// </summary>
public enum CommodityType
{
    /// <summary>
    /// تکنال
    /// </summary>
    Keysan = 2
}
