/*
 * Serves a paged lookup list of surveys. The query adds nothing of its own and relies on the
 * search text, selected code and page number it inherits from PagingComboItemParamDto. The handler
 * forwards those three values to GetItemsAsync and returns the ResultSet as it comes.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Validators;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

/// <summary>
/// The body is empty because every parameter comes from the base paging type.
/// </summary>
public class GetSurveyItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<SurveyItemsDto>>>
{

}
internal sealed class GetSurveyItemsQueryHandler : IRequestHandler<GetSurveyItemsQuery, BaseCommandResponse<ResultSet<SurveyItemsDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<SurveyItemsDto>>> Handle(GetSurveyItemsQuery request, CancellationToken cancellationToken)
    {
        // Only Search, SelectedCode and PageNo reach the repository; other inherited members are
        // not read here.
        var result = await _unitOfWorkContext.GetUnitOfWork().SurveyInfoRepository.GetItemsAsync(request.Search, request.SelectedCode, request.PageNo);
        return BaseCommandResponse<ResultSet<SurveyItemsDto>>.Success(result, MessageText: "عملیات با موفقیت انجام شد");
    }

}
