/*
 * Lets callers filter surveys with a predicate written against SurveyInfoDto. The handler
 * translates it into an entity predicate and runs it through the survey repository together with
 * the optional alias map. It then maps the matching entities back to DTOs with Mapster.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Club.Clubs.Queries;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
public class GetSurveyInfoQuery : IRequest<BaseCommandResponse<IEnumerable<SurveyInfoDto>>>
{
    public Expression<Func<SurveyInfoDto, bool>> predicate { get; set; }
    /// <summary>
    /// Optional, and handed to the repository unchanged alongside the translated predicate.
    /// </summary>
    public Dictionary<string, string>? aliasMap { get; set; }
}

internal sealed class GetSurveyInfoQueryHandler : IRequestHandler<GetSurveyInfoQuery, BaseCommandResponse<IEnumerable<SurveyInfoDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<SurveyInfoDto>>> Handle(GetSurveyInfoQuery request, CancellationToken cancellationToken)
    {
        var _uow = _unitOfWorkContext.GetUnitOfWork();
        // The DTO expression is rewritten into an expression over SurveyInfo, matching members by
        // name, so the repository can apply it to entities.
        Expression<Func<SurveyInfo, bool>> predicate = request.predicate.OnType<SurveyInfoDto, SurveyInfo>();
        // Both the entity predicate and aliasMap go to GetAsync, so filtering happens there, not
        // in this handler.
        var result = await _uow.SurveyInfoRepository.GetAsync(predicate, request.aliasMap);
      
        // Adapt maps each returned SurveyInfo entity to a SurveyInfoDto before it is wrapped in
        // the success response.
        return BaseCommandResponse<IEnumerable<SurveyInfoDto>>.Success(result.Adapt<IEnumerable<SurveyInfoDto>>(), MessageText: "عملیات با موفقیت انجام شد");
    }
}
