/*
 * Carries the code of one forecast whose supply document is the target of this command.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

public class DeleteForecastSuppliesDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
