/*
 * Carries the input for creating a forecast: the shared forecast parameters plus an optional code,
 * the formula serial and the production request code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class CreateForecastCommand
    : ForecastParamDto,
        IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }
    public long FormulaSerial { get; set; }
    public long RequestCode { get; set; }
}
