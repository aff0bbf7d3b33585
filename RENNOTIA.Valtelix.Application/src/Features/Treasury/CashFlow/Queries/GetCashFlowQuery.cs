/*
 * Reads a single cash flow item by its short code from the repository and returns it as a
 * CashFlowDto inside a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Queries;

public class GetCashFlowQuery : IRequest<BaseCommandResponse<CashFlowDto>>
{
    public short Code { get; set; }
}

internal sealed class GetCashFlowQueryHandler : IRequestHandler<GetCashFlowQuery, BaseCommandResponse<CashFlowDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCashFlowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<CashFlowDto>> Handle(GetCashFlowQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The repository result is wrapped as it is, with no not-found check in this handler.
        var result = await unitOfWork.CashFlowRepository.GetAsync(request.Code);
        return new() { Data = result };
    }
}
