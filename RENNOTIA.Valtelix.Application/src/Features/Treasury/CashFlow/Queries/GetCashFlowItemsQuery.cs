/*
 * Fetches cash flow items of a given type for a selection list. The search text and selected code
 * from ComboItemParamDto go to the repository, and the result set is wrapped in a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetCashFlowItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CashFlowItemDto>>>
{
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetCashFlowItemsQueryHandler : IRequestHandler<GetCashFlowItemsQuery, BaseCommandResponse<ResultSet<CashFlowItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCashFlowItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CashFlowItemDto>>> Handle(GetCashFlowItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // SelectedCode is passed along with Search, and the repository decides how both shape the
        // returned items.
        var result = await unitOfWork.CashFlowRepository.GetItemsAsync(request.Type, request.Search, request.SelectedCode);
        return new() { Data = result };
    }
}
