/*
 * Fetches one cost type by its code. The handler reads it from the cost-type repository and
 * returns it as the response data, with no existence check of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

public class GetCostTypeQuery : IRequest<BaseCommandResponse<CostTypeDto>>
{
    public long Code { get; set; }
}

internal sealed class GetCostTypeQueryHandler : IRequestHandler<GetCostTypeQuery, BaseCommandResponse<CostTypeDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCostTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    public async Task<BaseCommandResponse<CostTypeDto>> Handle(GetCostTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetAsync(request.Code);
        
        // Data holds exactly what GetAsync returned for the code, and no message is set.
        return new BaseCommandResponse<CostTypeDto> { Data = result };
    }
}
