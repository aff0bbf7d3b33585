/*
 * Returns the highest forecast code reported by the repository, wrapped in a response with no
 * message. The handler reads nothing from the query object and does not use the cancellation
 * token.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

internal sealed class GetMaxForecastCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetMaxForecastCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<long>> Handle(
        GetMaxForecastCodeQuery request,
        CancellationToken cancellationToken
    )
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var maxCode = await unitOfWork.ForecastRepository.GetMaxCodeAsync();
        return new() { Data = maxCode };
    }
}
