/*
 * Loads one production cost type by its code and returns the repository's DTO in the response's
 * Data field.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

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
        // The repository result goes into Data as returned, with no mapping and no check for a
        // missing record.
        var cost = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetAsync(request.Code);
        return new BaseCommandResponse<CostTypeDto> { Data = cost };
    }
}
