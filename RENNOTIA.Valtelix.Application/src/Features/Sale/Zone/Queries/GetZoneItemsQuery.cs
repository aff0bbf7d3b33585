/*
 * Returns code and name pairs of zones for a selection list. The request's search text and
 * selected code are passed to the zone repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries
{

    /// <summary>
    /// Takes Search and SelectedCode from ComboItemParamDto and adds nothing.
    /// </summary>
    public class GetZoneItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
    }

    internal sealed class GetZoneItemsQueryHandler : IRequestHandler<GetZoneItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetZoneItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetZoneItemsQuery request, CancellationToken cancellationToken)
        {
            // The result set is returned exactly as the repository builds it.
            var result = await _unitOfWorkContext.GetUnitOfWork().ZoneRepository.GetItemsAsync(request.Search, request.SelectedCode);
            return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
        }
    }
}
