/*
 * Handles GetSettlementTypeQuery by fetching one SettlementTypeDto by Code from the unit of work's
 * settlement type repository.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;
internal sealed class GetSettlementTypeQueryHandler : IRequestHandler<GetSettlementTypeQuery, BaseCommandResponse<SettlementTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetSettlementTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<SettlementTypeDto>> Handle(GetSettlementTypeQuery request, CancellationToken cancellationToken)
    {
        // Code is not checked here. Whatever GetAsync returns is wrapped as Data, with no message.
        var data = await _unitOfWorkContext.GetUnitOfWork().SettlementTypeRepository.GetAsync(request.Code);

        return new BaseCommandResponse<SettlementTypeDto> { Data = data };
    }
}
