/*
 * Follows the same flow as the level-based item query, but narrows only by subsidiary account
 * code. The handler passes that code and the inherited paging fields to GetItemsLevel1Async and
 * returns the result set in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Paged combo items for level-one detail accounts, optionally under one subsidiary account.
/// </summary>
public class GetDetailAccountItemsLevel1Query : PagingComboItemParamDto,IRequest<BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    /// <summary>
    /// Null is forwarded as is. This query carries no group or level filter.
    /// </summary>
    public long? SubsidiaryAccountCode { get; set; }
}

internal sealed class GetDetailAccountItemsLevel1QueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountItemsLevel1Query, BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<DetailAccountItemDto>>> Handle(GetDetailAccountItemsLevel1Query request, CancellationToken cancellationToken)
    {
        // PageNo is nullable, so ?? 0 sends 0 when the caller leaves it out. Search, SelectedCode
        // and Sort are forwarded without checks.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetItemsLevel1Async(
            request.SubsidiaryAccountCode, request.Search, request.SelectedCode, request.Sort, request.PageNo ?? 0);

        return new BaseCommandResponse<ResultSet<DetailAccountItemDto>> { Data = result };
    }
}
