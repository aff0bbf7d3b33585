/*
 * Supplies hall code-name pairs for a combo item list, filtered by the search text and selected
 * code the query inherits from ComboItemParamDto, and returns them as a ResultSet from the current
 * unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Queries
{

    public class GetHallItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetHallItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        : IRequestHandler<GetHallItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetHallItemsQuery request, CancellationToken cancellationToken)
        {
            // Search and SelectedCode go to the repository as they are. All matching is done
            // there, and the result set is returned unchanged.
            var lst = await _unitOfWorkContext.GetUnitOfWork().HallRepository.GetItemsAsync(request.Search, request.SelectedCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = lst };
        }
    }
}
