/*
 * Defines the paged list query for cash-flow entries of one CostIncomeCommandType and its handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetAllCashFlowQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CashFlowDto>>>
{
	public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetAllCashFlowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetAllCashFlowQuery, BaseCommandResponse<ResultSet<CashFlowDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<ResultSet<CashFlowDto>>> Handle
	(GetAllCashFlowQuery request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		// Type, together with the filter, sort and page number inherited from FilterModel, goes
		// straight to the repository, which does the filtering and paging; the handler only wraps
		// the result set in a response with no message.
		var resultSet =
			await unitOfWork.CashFlowRepository.GetAllAsync(request.Type, request.Filter, request.Sort,
				request.PageNo);

		return new BaseCommandResponse<ResultSet<CashFlowDto>>
		{
			Data = resultSet
		};
	}
}
