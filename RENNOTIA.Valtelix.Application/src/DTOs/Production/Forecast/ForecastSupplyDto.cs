namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

/// <summary>
/// One supply line of a forecast: its index, store, product and property, unit, quantity, unit
/// price, total price, summary and tracking data.
/// </summary>
public class ForecastSupplyDto
{
    public long Code { get; set; }
    public long Index { get; set; }
    public long StoreCode { get; set; }
    public string StoreName { get; set; }
    public long ProductCode { get; set; }
    public long? ProductPropertyCode { get; set; }
    public string ProductName { get; set; }
    public string ProductId { get; set; }
    public long UnitCode { get; set; }
    public string UnitName { get; set; }
    public decimal Qty { get; set; }
    public decimal Price { get; set; }
    /// <summary>
    /// Held as given; the class does not derive it from Qty and Price.
    /// </summary>
    public decimal SumPrice { get; set; }
    public string Summary { get; set; }

    public string TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    public string TrackingDateLocal { get; set; }
}
