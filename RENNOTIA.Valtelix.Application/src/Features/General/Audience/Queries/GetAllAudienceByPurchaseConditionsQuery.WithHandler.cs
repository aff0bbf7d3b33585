/*
 * Answers a MediatR query for audience records that meet a set of purchase conditions. The handler
 * turns Conditions into a filter with Tools.ConvertConditionToSql and passes it to the
 * correspondent repository's GetListByPurchaseFilters. It then maps the returned list onto a
 * ResultSet of AudiencePurchaseDto with Mapster's Adapt.
 */
using System.Collections.Generic;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

public class GetAllAudienceByPurchaseConditionsQuery : IRequest<BaseCommandResponse<ResultSet<AudiencePurchaseDto>>>
{
    public IEnumerable<UserTaskConditionNewDto> Conditions { get; set; }
}

internal sealed class GetAllAudienceByPurchaseConditionsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllAudienceByPurchaseConditionsQuery, BaseCommandResponse<ResultSet<AudiencePurchaseDto>>>
{

    public async Task<BaseCommandResponse<ResultSet<AudiencePurchaseDto>>> Handle(GetAllAudienceByPurchaseConditionsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Conditions is passed on as given, with no check here for null or an empty set.
        var filter = Tools.ConvertConditionToSql(request.Conditions);

        var list = await unitOfWork.CorrespondentRepository.GetListByPurchaseFilters(filter);

        // Only Data is filled; this response carries no message.
        return new BaseCommandResponse<ResultSet<AudiencePurchaseDto>>
        {
            Data = list.Adapt<ResultSet<AudiencePurchaseDto>>()
        };
    }
}
