/*
 * Returns one page of organizational positions as code/name pairs. The query inherits the filter,
 * sort and page number from FilterModel. The handler passes these unchanged to the repository's
 * GetAllAsync and wraps the resulting ResultSet in BaseCommandResponse without a message.
 * Filtering, ordering and paging are all done by the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries
{
    public class GetAllOrganizationalPositionQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetAllOrganizationalPositionQueryHandler : IRequestHandler<GetAllOrganizationalPositionQuery,
        BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllOrganizationalPositionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllOrganizationalPositionQuery request,
            CancellationToken cancellationToken)
        {
            var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<CodeNameModel>>()
            {
                Data = result
            };
        }
    }
}
