/*
 * Loads a single organizational position by code as a CodeNameModel. The handler takes Code from
 * GetOrganizationalPositionQuery, asks the repository of the current unit of work for that record,
 * and wraps the result in BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries
{

    internal sealed class GetOrganizationalPositionQueryHandler : IRequestHandler<GetOrganizationalPositionQuery,
        BaseCommandResponse<CodeNameModel>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetOrganizationalPositionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CodeNameModel>> Handle(GetOrganizationalPositionQuery request,
            CancellationToken cancellationToken)
        {
            // Code is used as given. No validator runs for this query.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetAsync(request.Code);

            // The repository result is returned as is, so for a code that does not exist the
            // response carries whatever GetAsync produces.
            return new BaseCommandResponse<CodeNameModel>()
            {
                Data = result
            };
        }
    }
}
