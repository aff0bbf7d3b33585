/*
 * Returns one page of cash flow items of a given type. The filter, sort and page number inherited
 * from FilterModel go straight to the repository, and its result set is wrapped in a response that
 * has no message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetAllCashFlowQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CashFlowDto>>>
{
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetAllCashFlowQueryHandler : IRequestHandler<GetAllCashFlowQuery, BaseCommandResponse<ResultSet<CashFlowDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCashFlowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CashFlowDto>>> Handle(GetAllCashFlowQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Filtering, sorting and paging all happen inside the repository; this handler only adds
        // the Type restriction.
        var result = await unitOfWork.CashFlowRepository.GetAllAsync(request.Type, request.Filter, request.Sort, request.PageNo);
        return new() { Data = result };
    }
}
