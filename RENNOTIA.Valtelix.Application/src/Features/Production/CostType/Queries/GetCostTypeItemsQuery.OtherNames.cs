/*
 * Supplies a paged list of cost types as code/name pairs. It forwards the search text, selected
 * code and page number to the cost-type repository and returns the repository's result set
 * unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

/// <summary>
/// Search, SelectedCode and PageNo come from the inherited PagingComboItemParamDto. The query adds
/// no fields of its own.
/// </summary>
public class GetCostTypeItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetCostTypeItemsQueryHandler : IRequestHandler<GetCostTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCostTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCostTypeItemsQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetItemsAsync(request.Search, request.SelectedCode, request.PageNo);

        // Only Data is set. No message is attached to the response.
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = data };
    }
}
