/*
 * Carries a request to set or clear the certained state on every forecast whose code is listed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class ChangeForecastStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public bool IsCertained { get; set; }
    public IEnumerable<long> Codes { get; set; } = null!;
}
