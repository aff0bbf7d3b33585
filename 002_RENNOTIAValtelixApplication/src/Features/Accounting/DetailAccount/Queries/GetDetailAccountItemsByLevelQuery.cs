using MediatR;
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
    public DetailAccountLevel Level { get; set; }
    public long? SubsidiaryAccountCode { get; set; }
    public long? GroupCode { get; set; }
    
}
