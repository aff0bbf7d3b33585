/*
 * Carries the purchase conditions that its handler converts into a SQL condition to select
 * matching audience purchase rows.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAllAudienceByPurchaseConditionsQuery : IRequest<BaseCommandResponse<ResultSet<AudiencePurchaseDto>>>
{
    public IEnumerable<UserTaskConditionNewDto> Conditions { get; set; }
}
