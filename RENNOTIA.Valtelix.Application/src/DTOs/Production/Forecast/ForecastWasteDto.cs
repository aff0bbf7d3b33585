/*
 * Extends the supply line with an int AbsorptionPercent, which is non-nullable here, unlike in
 * FormulaWasteDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;

public class ForecastWasteDto : ForecastSupplyDto
{
    public int AbsorptionPercent { get; set; }
}
