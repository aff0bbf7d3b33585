/*
 * Declares the MediatR request for changing one cost on a forecast. It carries the forecast, cost
 * and cost-type codes, an amount, and an optional summary, and expects a boolean response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class UpdateForecastCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long ForecastCode { get; set; }
    public long CostCode { get; set; }
    public long CostTypeCode { get; set; }
    public decimal Amount { get; set; }
    public string? Summary { get; set; }
}
