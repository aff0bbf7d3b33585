/*
 * Identifies one cost row to remove by the forecast it belongs to and the cost's own code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class DeleteForecastCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ForecastCode { get; set; }

    public long CostCode { get; set; }
}
