/*
 * Answers the cost type list query. It asks the cost type repository of the current unit of work
 * for one page of cost types, using the request's filter, sort and page number, and wraps that
 * result set in a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

internal sealed class GetAllCostTypeQueryHandler : IRequestHandler<GetAllCostTypeQuery, BaseCommandResponse<ResultSet<CostTypeDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetAllCostTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CostTypeDto>>> Handle(GetAllCostTypeQuery request, CancellationToken cancellationToken)
    {
        // This handler adds no checks or defaults, so paging and filtering rules are whatever the
        // repository applies.
        var data = await _unitOfWorkContext.GetUnitOfWork().CostTypeRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);

        // The result set goes back exactly as the repository built it, and Message is not set
        // here.
        return new BaseCommandResponse<ResultSet<CostTypeDto>> { Data = data };
    }
}
