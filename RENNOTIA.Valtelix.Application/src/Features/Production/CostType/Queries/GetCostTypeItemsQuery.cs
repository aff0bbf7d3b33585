/*
 * Serves paged code-and-name items for cost types. The handler passes the request's search text,
 * selected code and page number unchanged to the cost-type repository and returns the resulting
 * ResultSet as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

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
        var result = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetItemsAsync(request.Search,
            request.SelectedCode, request.PageNo);

        // Only Data is set here, so Message keeps the default of BaseCommandResponse.
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
