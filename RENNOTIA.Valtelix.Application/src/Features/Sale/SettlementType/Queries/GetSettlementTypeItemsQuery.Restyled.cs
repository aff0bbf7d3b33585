/*
 * Supplies code/name pairs for a selection list. The Search text and SelectedCode inherited from
 * ComboItemParamDto go unchanged to the repository's GetItemsAsync. The resulting ResultSet of
 * CodeNameModel is returned as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;

public class GetSettlementTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetSettlementTypeItemsQueryHandler : IRequestHandler<GetSettlementTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSettlementTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetSettlementTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode is passed along with the search text, so the repository can take both into
        // account when building the item list.
        var result = await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
