/*
 * Supplies code/name items for a selection list of organizational positions. The query inherits
 * Search and SelectedCode from ComboItemParamDto, and the handler forwards both to the
 * repository's GetItemsAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Queries
{
    public class GetOrganizationalPositionItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetOrganizationalPositionItemsQueryHandler : IRequestHandler<GetOrganizationalPositionItemsQuery,
        BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetOrganizationalPositionItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetOrganizationalPositionItemsQuery request,
            CancellationToken cancellationToken)
        {
            // SelectedCode is passed alongside the search text. How it affects the returned items
            // is decided by the repository, and the ResultSet is returned without a message.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrganizationalPositionRepository.GetItemsAsync(request.Search, request.SelectedCode);

            return new BaseCommandResponse<ResultSet<CodeNameModel>>()
            {
                Data = result
            };
        }
    }
}
