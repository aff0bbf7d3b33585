/*
 * Supplies finance department groups for a selection list as code and name pairs. The query adds
 * nothing to ComboItemParamDto, and the handler forwards its Search and SelectedCode to the
 * repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.FinanceDepartmentGroup.Queries;

public class GetFinanceDepartmentGroupItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetFinanceDepartmentGroupItemsQueryHandler : IRequestHandler<GetFinanceDepartmentGroupItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetFinanceDepartmentGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetFinanceDepartmentGroupItemsQuery request, CancellationToken cancellationToken)
    {
        // Only these two values reach the repository. Any further narrowing would need a new query
        // property and a matching GetItemsAsync parameter.
        var list = await _unitOfWorkContext.GetUnitOfWork().FinanceDepartmentGroupRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = list
        };
    }
}
