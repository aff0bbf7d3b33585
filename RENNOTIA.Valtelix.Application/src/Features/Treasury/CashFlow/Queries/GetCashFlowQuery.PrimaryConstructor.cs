/*
 * Defines the query for one cash-flow entry by its short code and a handler that returns the
 * repository's CashFlowDto as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetCashFlowQuery : IRequest<BaseCommandResponse<CashFlowDto>>
{
	public short Code { get; set; }
}

internal sealed class GetCashFlowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetCashFlowQuery, BaseCommandResponse<CashFlowDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<CashFlowDto>> Handle
	(GetCashFlowQuery request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		// The DTO is returned as the repository gives it, with no mapping, checks or message added
		// here.
		var cashFlow = await unitOfWork.CashFlowRepository.GetAsync(request.Code);

		return new BaseCommandResponse<CashFlowDto>
		{
			Data = cashFlow
		};
	}
}
