/*
 * Reports the highest organizational position code currently stored, as an int inside
 * BaseCommandResponse. The query has no parameters, and the handler only calls the repository's
 * GetMaxCodeAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries
{
    public class GetOrganizationalPositionMaxCodeQuery : IRequest<BaseCommandResponse<int>>
    {
    }

    internal sealed class GetOrganizationalPositionMaxCodeQueryHandler : IRequestHandler<GetOrganizationalPositionMaxCodeQuery,
        BaseCommandResponse<int>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetOrganizationalPositionMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<int>> Handle(GetOrganizationalPositionMaxCodeQuery request,
            CancellationToken cancellationToken)
        {
            // The value is passed through exactly as GetMaxCodeAsync returns it, including
            // whatever it returns for an empty table.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<int>()
            {
                Data = result
            };
        }
    }
}
