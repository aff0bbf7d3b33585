using MediatR;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Paged combo items for level-one detail accounts, optionally under one subsidiary account.
/// </summary>
public class GetDetailAccountItemsLevel1Query : PagingComboItemParamDto,IRequest<BaseCommandResponse<ResultSet<DetailAccountItemDto>>>
{
    public long? SubsidiaryAccountCode { get; set; }
}
