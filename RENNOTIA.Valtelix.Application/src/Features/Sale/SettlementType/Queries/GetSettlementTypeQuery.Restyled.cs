/*
 * Fetches one settlement type by Code from the repository and returns it as Data. Because the
 * handler does no not-found check, the caller gets whatever GetAsync returns for an unknown Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;

public class GetSettlementTypeQuery : IRequest<BaseCommandResponse<SettlementTypeDto>>
{
    public long Code { get; set; }
}

internal sealed class GetSettlementTypeQueryHandler : IRequestHandler<GetSettlementTypeQuery, BaseCommandResponse<SettlementTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSettlementTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<SettlementTypeDto>> Handle(GetSettlementTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetAsync(request.Code);
        return new BaseCommandResponse<SettlementTypeDto> { Data = result };
    }
}
