/*
 * Returns the largest forecast code from the forecast repository as a long; the query takes no
 * parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

public class GetMaxForecastCodeQuery : IRequest<BaseCommandResponse<long>>
{
}

internal sealed class GetMaxForecastCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetMaxForecastCodeQuery, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(GetMaxForecastCodeQuery request, CancellationToken cancellationToken)
    {
        // The value reflects the data at the moment of the call; nothing here reserves it for the
        // caller.
        var result = await unitOfWorkContext.GetUnitOfWork().ForecastRepository
            .GetMaxCodeAsync();

        return new BaseCommandResponse<long>
        {
            Data = result
        };
    }
}
