using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

/// <summary>
/// این Query برای نرمال سازی قیمت های پیش بینی هزینه بر اساس تعداد تولید نوشته شده است
/// </summary>
public class CalculateForecastCostQuery : IRequest<BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    /// <summary>
    /// Serial of the formula whose cost lines are read and scaled.
    /// </summary>
    public long FormulaSerial { get; set; }

    /// <summary>
    /// Production quantity; every cost amount is multiplied by it, so zero yields all-zero amounts.
    /// </summary>
    public decimal Qty { get; set; }
}
