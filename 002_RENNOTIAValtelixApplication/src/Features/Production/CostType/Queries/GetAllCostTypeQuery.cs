using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

/// <summary>
/// Paged, filtered list of cost types; Filter, Sort and PageNo come from FilterModel.
/// </summary>
public class GetAllCostTypeQuery :  FilterModel, IRequest<BaseCommandResponse<ResultSet<CostTypeDto>>>
{
}

internal sealed class GetAllCostTypeQueryHandler : IRequestHandler<GetAllCostTypeQuery, BaseCommandResponse<ResultSet<CostTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllCostTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    
    /// <summary>
    /// The repository result is returned unchanged, with no message set.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<CostTypeDto>>> Handle(GetAllCostTypeQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<CostTypeDto>> { Data = result };
    }
}
