/*
 * Handles GetScaleListQuery by passing the filter, sort and page number straight to the scale
 * repository and wrapping the ResultSet it returns.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
internal sealed class GetScaleListQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetScaleListQuery, BaseCommandResponse<ResultSet<ScaleDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    public async Task<BaseCommandResponse<ResultSet<ScaleDto>>> Handle(GetScaleListQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().ScaleRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
        // Only Data is filled and no Message is set, whatever the set contains.
        return new BaseCommandResponse<ResultSet<ScaleDto>>()
        {
            Data = data
        };
    }
}
