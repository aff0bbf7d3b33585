namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

/// <summary>
/// The default payment of one sale model, kept as JSON in the KeyValue table (section
/// "DefaultPayment", key "SefarooDefaultPaymentSl_" + SaleModelCode).
/// </summary>
public class SaleModelDefaultPaymentDto
{
    /// <summary>
    /// Code of the default payment; null or -1 means the sale model has none.
    /// </summary>
    public long? Code { get; set; }

    public short SaleModelCode { get; set; }
}
