/*
 * Defines the query that fills a selection list of cash-flow entries of one CostIncomeCommandType,
 * and its handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetCashFlowItemsQuery : ComboItemParamDto,
	IRequest<BaseCommandResponse<ResultSet<CashFlowItemDto>>>
{
	public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetCashFlowItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetCashFlowItemsQuery, BaseCommandResponse<ResultSet<CashFlowItemDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<ResultSet<CashFlowItemDto>>> Handle(
		GetCashFlowItemsQuery request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		// Search and SelectedCode come from ComboItemParamDto and are passed unchanged with Type
		// to GetItemsAsync; the matching happens in the repository, and the handler adds no
		// message to the response.
		var resultSet = await unitOfWork.CashFlowRepository
			.GetItemsAsync(request.Type, request.Search, request.SelectedCode);

		return new BaseCommandResponse<ResultSet<CashFlowItemDto>>
		{
			Data = resultSet
		};
	}
}
