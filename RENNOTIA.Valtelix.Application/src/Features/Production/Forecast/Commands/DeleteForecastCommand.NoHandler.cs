/*
 * Carries the codes of the forecasts to delete; the handler processes them one by one in the given
 * order.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class DeleteForecastCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Codes { get; set; } = null!;
}
