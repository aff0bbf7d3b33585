/*
 * Answers the purchase-conditions audience query. Tools.ConvertConditionToSql turns the request's
 * condition list into a SQL condition, and the correspondent repository runs it through
 * GetListByPurchaseFilters. Mapster's Adapt then maps the returned data into a ResultSet of
 * AudiencePurchaseDto inside the standard response.
 */
using MediatR;
using Mapster;
using System;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Audience;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;

namespace RENNOTIA.Valtelix.Application.Features.General.Audience.Queries;

internal sealed class GetAllAudienceByPurchaseConditionsQueryHandler : IRequestHandler<GetAllAudienceByPurchaseConditionsQuery, BaseCommandResponse<ResultSet<AudiencePurchaseDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllAudienceByPurchaseConditionsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<AudiencePurchaseDto>>> Handle(GetAllAudienceByPurchaseConditionsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The conversion runs before the repository call, so the repository receives the converted
        // condition rather than the condition DTOs.
        var conditions = Tools.ConvertConditionToSql(request.Conditions);
        var correspondents = await unitOfWork.CorrespondentRepository.GetListByPurchaseFilters(conditions);
        // Only Data is filled and Message stays unset; Adapt copies members that match by name, so
        // a DTO member with no matching source member stays at its default.
        return new BaseCommandResponse<ResultSet<AudiencePurchaseDto>>()
        {
            Data = correspondents.Adapt<ResultSet<AudiencePurchaseDto>>()
        };
    }
}
