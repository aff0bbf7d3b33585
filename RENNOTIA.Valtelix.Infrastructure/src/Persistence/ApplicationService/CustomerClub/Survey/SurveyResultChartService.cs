/*
 * Builds the option lists for a survey result chart. It sends a club-group query through MediatR
 * and maps each returned group's Id and GroupName to a code/name pair. It then maps the SaleType
 * entries from EnumHelper.ToList to value/description pairs as the service list. If the response
 * or its Data is null, the group list is empty instead of failing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.Group.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveyResultChartService : ISurveyResultChartService
{
    readonly IMediator _mediator;

    public SurveyResultChartService(IMediator mediator)
    {
        _mediator = mediator;
    }

    public async Task<SurveyResultChartModelDto> BuildSurveyResultChartAsync(CancellationToken cancellationToken)
    {
        // The query carries no filter, so the groups listed are whatever its handler returns; the
        // caller's token is passed on so cancellation stops the query.
        var result = await _mediator.Send(new GetClubGroupQuery(), cancellationToken);
        return new SurveyResultChartModelDto
        {
            GroupsList = (result?.Data ?? []).Select(grp => new CodeNameModel
            {
                Code = grp.Id,
                Name = grp.GroupName
            }).ToList(),
            ServiceList = EnumHelper.ToList<SaleType>().Select(tmpEnum => new CodeNameModel
            {
                Code = tmpEnum.Value,
                Name = tmpEnum.Description!
            }).ToList(),
        };
    }
}
