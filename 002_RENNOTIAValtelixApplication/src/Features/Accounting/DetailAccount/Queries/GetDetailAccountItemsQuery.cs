using MediatR;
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
    public string? SelectedId { get; set; }

}
