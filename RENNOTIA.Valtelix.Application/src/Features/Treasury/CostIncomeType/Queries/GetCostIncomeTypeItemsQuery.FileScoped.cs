/*
 * Returns cost/income types of one Type as combo-box items, read straight from the repository with
 * no change to the result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries;

public class GetCostIncomeTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>>
{
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetCostIncomeTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeItemsQuery,BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>> Handle(GetCostIncomeTypeItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Search and SelectedCode come from ComboItemParamDto. The repository alone decides how
        // they filter or preselect items.
        var resultSet = await unitOfWork.CostIncomeTypeRepository.GetItemsAsync(request.Type,request.Search,request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CostIncomeTypeItemDto>>
        {
            Data = resultSet
        };
    }
}
