/*
 * Serves a paged, searchable list of survey items. The query has no fields of its own and inherits
 * Search, SelectedCode and PageNo from PagingComboItemParamDto. The handler forwards those three
 * values to the repository's GetItemsAsync and wraps the ResultSet it returns in a success
 * response without changing it.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using System.Linq.Expressions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System.Text.Json;
using RENNOTIA.Valtelix.Application.DTOs;



namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<SurveyItemsDto>>>
{
 



}

#region Handler
internal sealed class GetSurveyItemsQueryHandler : IRequestHandler<GetSurveyItemsQuery, BaseCommandResponse<ResultSet<SurveyItemsDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;





    public GetSurveyItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;

    }

    public async Task<BaseCommandResponse<ResultSet<SurveyItemsDto>>> Handle(GetSurveyItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Paging, search filtering and record counting all happen inside GetItemsAsync, and the
        // handler adds nothing to them.
        var repoModel = await unitOfWork.SurveyInfoRepository.GetItemsAsync(request.Search, request.SelectedCode, request.PageNo);
        
        return BaseCommandResponse<ResultSet<SurveyItemsDto>>.Success(repoModel);

    }
}
#endregion
