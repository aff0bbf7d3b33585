/*
 * Carries the fields for creating a forecast: the inherited parameter fields plus an optional
 * code, a formula serial and a request code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class CreateForecastCommand : ForecastParamDto, IRequest<BaseCommandResponse<long>>
{
    public long? Code { get; set; }

    public long FormulaSerial { get; set; }

    //For Manual Forecast
    public long RequestCode { get; set; }
}
