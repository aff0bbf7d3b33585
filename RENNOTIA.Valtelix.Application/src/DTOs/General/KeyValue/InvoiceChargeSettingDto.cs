
/*
 * Wraps a list of invoice charge settings, each giving a product, its label, whether it is active,
 * percent-based or editable, a decimal value and the sale models it applies to.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class InvoiceChargeDto
{
    /// <summary>
    /// Starts as an empty list, so it is not null when nothing is added.
    /// </summary>
    public List<InvoiceChargeSettingDto> InvoiceChargeSetting { get; set; } = [];
}

public class InvoiceChargeSettingDto
{
    // aggregate root name is one of InvoiceCostConstants
    public string Key { get; set; }
    public string ProductName { get; set; }
    public string NameInFactor { get; set; }
    public long ProductCode { get; set; }
    public bool IsActive { get; set; }
    public bool IsPercent { get; set; }
    public decimal Value { get; set; }
    public List<short> SaleModels { get; set; } = [];
    public bool IsEditable { get; set; }
}
