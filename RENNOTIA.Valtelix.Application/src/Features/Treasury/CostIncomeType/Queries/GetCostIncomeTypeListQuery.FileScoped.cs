/*
 * Returns a filtered, sorted, paged list of cost/income types of one Type. It passes the
 * FilterModel values to the repository and wraps its result set unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries;

public class GetCostIncomeTypeListQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CostIncomeTypeDto>>>
{
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetCostIncomeTypeListQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeListQuery,BaseCommandResponse<ResultSet<CostIncomeTypeDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CostIncomeTypeDto>>> Handle(GetCostIncomeTypeListQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Filter, Sort and PageNo come from FilterModel. Any paging or sorting rule lives in
        // GetAllAsync.
        var resultSet = await unitOfWork.CostIncomeTypeRepository.GetAllAsync(request.Type,request.Filter,request.Sort,request.PageNo);

        return new BaseCommandResponse<ResultSet<CostIncomeTypeDto>>
        {
            Data = resultSet
        };
    }
}
