/*
 * Returns survey infos that match a filter written against SurveyInfoDto. The handler rewrites
 * that filter into a SurveyInfo predicate and passes it, with the caller's alias map, to the
 * repository's GetAsync. The entities that come back are mapped to SurveyInfoDto with Mapster and
 * wrapped in a success response.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Extensions;
using System.Linq.Expressions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Text.Json;
using Mapster;



namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyInfoQuery :  IRequest<BaseCommandResponse<IEnumerable<SurveyInfoDto>>>
{
    public Expression<Func<SurveyInfoDto,bool>> predicate { get; set; }
    /// <summary>
    /// Handed to GetAsync unchanged, together with the rewritten predicate.
    /// </summary>
    public Dictionary<string,string> aliasMap { get; set; }

 

}

#region Handler
internal sealed class GetSurveyInfoQueryHandler : IRequestHandler<GetSurveyInfoQuery, BaseCommandResponse<IEnumerable<SurveyInfoDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
 
  



    public GetSurveyInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
 
    }

    public async Task<BaseCommandResponse<IEnumerable<SurveyInfoDto>>> Handle(GetSurveyInfoQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The DTO predicate is rewritten into an entity predicate, matching members by name, so the
        // repository can filter SurveyInfo rows directly.
        Expression<Func<SurveyInfo, bool>> predicate = request.predicate.OnType<SurveyInfoDto, SurveyInfo>();

        var repoModel = await unitOfWork.SurveyInfoRepository.GetAsync(predicate, request.aliasMap);
        // Adapt maps each SurveyInfo to a SurveyInfoDto by Mapster's member-name conventions, so
        // an empty repository result becomes an empty sequence.
        return BaseCommandResponse<IEnumerable<SurveyInfoDto>>.Success(repoModel.Adapt<IEnumerable<SurveyInfoDto>>());

    }
}
#endregion
