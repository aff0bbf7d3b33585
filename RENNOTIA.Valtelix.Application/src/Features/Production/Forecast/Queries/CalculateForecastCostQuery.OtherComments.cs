/*
 * Carries a formula serial and a quantity through MediatR; the request type declares that its
 * handler answers with a BaseCommandResponse wrapping a ResultSet of ForecastCostDto rows.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

public class CalculateForecastCostQuery : IRequest<BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    public long FormulaSerial { get; set; }
    public decimal Qty { get; set; }
}
