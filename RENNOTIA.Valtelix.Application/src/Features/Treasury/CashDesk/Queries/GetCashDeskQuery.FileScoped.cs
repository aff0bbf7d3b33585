/*
 * Loads one cash desk's details by code through the current unit of work's repository. The
 * CashDeskDetailDto is returned unchanged as the response Data, including whatever GetAsync yields
 * for an unknown code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashDesk.Queries;

public sealed class GetCashDeskQuery : IRequest<BaseCommandResponse<CashDeskDetailDto>>
{
    /// <summary>
    /// Non-nullable, so a request that never sets it asks for code 0.
    /// </summary>
    public long Code { get; set; }

}

internal sealed class GetCashDeskQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCashDeskQuery, BaseCommandResponse<CashDeskDetailDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<CashDeskDetailDto>> Handle(GetCashDeskQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var dto = await unitOfWork.CashDeskRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CashDeskDetailDto>
        {
            Data = dto
        };
    }
}
