/*
 * Defines the paged combo lookup for correspondent subsidiary-account items, narrowed by optional
 * subsidiary and detail codes; search text, selected code and page come from
 * PagingComboItemParamDto.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public  class GetCorrespondentSubsidiaryAccountItemQuery
    : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CorrespondentSubsidiaryAccountItemDto>>>
{
    public long? SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
}
