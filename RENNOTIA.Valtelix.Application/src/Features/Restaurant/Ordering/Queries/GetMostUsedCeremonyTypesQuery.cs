/*
 * Returns the ceremony types from the ordering repository's most-used query as a list of strings
 * wrapped in a BaseCommandResponse. The query has no parameters, so its results do not depend on
 * the caller's input.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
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
            // The repository result is passed through unchanged, so its order and length are
            // whatever GetMostUsedCeremonyTypeAsync returns.
            IEnumerable<string> result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetMostUsedCeremonyTypeAsync();

            return new BaseCommandResponse<IEnumerable<string>>
            {
                Data = result
            };
        }
    }
}
