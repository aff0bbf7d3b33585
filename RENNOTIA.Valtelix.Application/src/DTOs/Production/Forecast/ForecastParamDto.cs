namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

/// <summary>
/// Input for a forecast with a tracking code and optional date, a store, quantity and summary, and
/// a non-nullable registration date.
/// </summary>
public class ForecastParamDto
{
    public string TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    public long StoreCode { get; set; }
    public decimal Qty { get; set; }
    public string Summary { get; set; }
    public DateTime RegDate { get; set; }
}
