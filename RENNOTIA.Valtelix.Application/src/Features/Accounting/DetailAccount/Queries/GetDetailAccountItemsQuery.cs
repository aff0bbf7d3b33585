/*
 * Returns paged combo items for detail accounts, filtered by group and two nullable flags. The
 * handler forwards these filters, the inherited paging fields, a selected code and a selected Id
 * to GetItemsAsync in one call, then wraps the result in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Paged combo items filtered by group and by the free and free-correspondent flags, each applied
/// only when set.
/// </summary>
public class GetDetailAccountItemsQuery : PagingComboItemParamDto,IRequest<BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    public long? GroupCode { get; set; }
    public bool? IsFree { get; set; }
    public bool? IsFreeCorrespondent { get; set; }
    /// <summary>
    /// This string Id travels alongside the inherited SelectedCode, and both reach the repository
    /// in the same call.
    /// </summary>
    public string? SelectedId { get; set; }

}

internal sealed class GetDetailAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountItemsQuery, BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<DetailAccountItemDto>>> Handle(GetDetailAccountItemsQuery request, CancellationToken cancellationToken)
    {
        // There are eight positional arguments. Swapping the two bool flags, or SelectedCode and
        // SelectedId, could still compile, so keep this order aligned with GetItemsAsync. A
        // missing PageNo is sent as 0.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetItemsAsync(
            request.GroupCode, request.IsFree, request.IsFreeCorrespondent,
            request.Search, request.SelectedCode, request.SelectedId, request.Sort, request.PageNo ?? 0);

        return new BaseCommandResponse<ResultSet<DetailAccountItemDto>> { Data = result };
    }
}
