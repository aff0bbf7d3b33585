/*
 * Serves code-name items for ledger accounts. The search text and selected code inherited from
 * ComboItemParamDto go to the repository's GetItemsAsync, and its result set is returned
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class GetLedgerAccountItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetLedgerAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetLedgerAccountItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetLedgerAccountItemsQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository
            .GetItemsAsync(request.Search, request.SelectedCode, 0);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = result
        };
    }
}
