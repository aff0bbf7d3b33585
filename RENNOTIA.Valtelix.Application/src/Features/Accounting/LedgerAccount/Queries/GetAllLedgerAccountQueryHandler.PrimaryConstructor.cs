/*
 * Returns one page of ledger accounts. The query's group code, filter, sort text and page number
 * pass unchanged to the repository, and its result set becomes the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class GetAllLedgerAccountQuery : IRequest<BaseCommandResponse<ResultSet<LedgerAccountDto>>>
{
    /// <summary>
    /// GroupCode is a string here, while the ledger commands carry group account codes as long.
    /// </summary>
    public string GroupCode { get; set; }
    public FilterModel Filter { get; set; }
    public string Sort { get; set; }
    /// <summary>
    /// PageNo defaults to 1, so a request that omits it asks for the first page.
    /// </summary>
    public int PageNo { get; set; } = 1;
}

internal sealed class GetAllLedgerAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllLedgerAccountQuery, BaseCommandResponse<ResultSet<LedgerAccountDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<LedgerAccountDto>>> Handle(GetAllLedgerAccountQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository
            .GetAllAsync(request.GroupCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<LedgerAccountDto>>
        {
            Data = result
        };
    }
}
