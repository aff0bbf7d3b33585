/*
 * Lists subsidiary-account items for a ledger account, narrowed by a linked detail-account group
 * and a detail account, with filter, sort and paging passed on. The handler's only decision is how
 * an unset IsActive is treated.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

/// <summary>
/// Keeps only the unit-of-work context, so each request reads its repository afresh.
/// </summary>
internal sealed class GetSubsidiaryAccountItemsQueryHandler : IRequestHandler<GetSubsidiaryAccountItemsQuery,
    BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>> Handle(
        GetSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
    {
        // A null IsActive becomes true, so by default only active accounts are listed. This
        // differs from GetAllSubsidiaryAccountQuery, which passes null on.
        var itemsResultSet = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetItemsAsync(request.LedgerAccountCode, request.LinkedDetailAccountGroupCode, request.DetailAccountCode,
                request.IsActive.GetValueOrDefault(true), request.Filter, request.Sort, request.PageNo);

        // The repository's result set, including its paging data, goes back unchanged.
        return new BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>()
        {
            Data = itemsResultSet
        };
    }
}
