/*
 * Serves paged combo items for detail accounts at one level. The query adds a level, a subsidiary
 * account code and a group code to the inherited paging parameters. The handler forwards all of
 * them in one repository call and wraps the result set in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Paged combo items for detail accounts at a given level, optionally narrowed by subsidiary
/// account and group.
/// </summary>
public class GetDetailAccountItemsByLevelQuery : PagingComboItemParamDto,IRequest<BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    /// <summary>
    /// This property is non-nullable, so an omitted level arrives as the enum's default value.
    /// </summary>
    public DetailAccountLevel Level { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? GroupCode { get; set; }
    
}

internal sealed class GetDetailAccountItemsByLevelQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountItemsByLevelQuery, BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<DetailAccountItemDto>>> Handle(GetDetailAccountItemsByLevelQuery request, CancellationToken cancellationToken)
    {
        // Arguments are positional: level, subsidiary code, group code, then search text, selected
        // code, sort and page. Keep this order aligned with GetItemsByLevelAsync. A missing PageNo
        // is sent as 0.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetItemsByLevelAsync(
            request.Level, request.SubsidiaryAccountCode, request.GroupCode,
            request.Search, request.SelectedCode, request.Sort, request.PageNo ?? 0);

        return new BaseCommandResponse<ResultSet<DetailAccountItemDto>> { Data = result };
    }
}
