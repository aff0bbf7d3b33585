/*
 * Combo-item query for audience entries, marked with the Cached attribute (argument 3600), with an
 * optional ByIdentity flag added to the ComboItemParamDto parameters.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

[Cached(3600)]
public class GetAudienceItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<AudienceItemDto>>>
{
    public bool? ByIdentity { get; set; }
}
