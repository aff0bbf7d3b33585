/*
 * Returns the ceremony types from the ordering repository's most-used query, wrapped in a standard
 * response. The request carries no parameters, so every call asks the same question, and the
 * repository decides the order and length of the list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetMostUsedCeremonyTypesQuery : IRequest<BaseCommandResponse<IEnumerable<string>>>
{
}

internal sealed class GetMostUsedCeremonyTypesQueryHandler : IRequestHandler<GetMostUsedCeremonyTypesQuery, BaseCommandResponse<IEnumerable<string>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMostUsedCeremonyTypesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<string>>> Handle(GetMostUsedCeremonyTypesQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetMostUsedCeremonyTypeAsync();

        return new BaseCommandResponse<IEnumerable<string>>() { Data = data };
    }
}
