/*
 * Holds one forecast cost line: its code, cost type code and name, decimal amount and summary.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

public class ForecastCostDto
{
    public long Code { get; set; }
    public long CostTypeCode { get; set; }
    public string CostTypeName { get; set; }
    public decimal Amount { get; set; }
    public string Summary { get; set; }
}
