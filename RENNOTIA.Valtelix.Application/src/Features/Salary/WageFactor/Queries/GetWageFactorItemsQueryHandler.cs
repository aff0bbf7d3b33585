/*
 * Answers a wage-factor item query by passing its IsDec, IsAmount, Type, Search and SelectedCode
 * filters straight to the wage-factor repository's GetItemsAsync on the current unit of work. The
 * returned ResultSet becomes the response's Data, and no Message is set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

internal sealed class GetWageFactorItemsQueryHandler : IRequestHandler<GetWageFactorItemsQuery, BaseCommandResponse<ResultSet<WageFactorItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetWageFactorItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<WageFactorItemDto>>> Handle(GetWageFactorItemsQuery request, CancellationToken cancellationToken)
    {
        // All filtering happens in the repository; the handler changes none of the request values
        // before the call.
        var items = await _unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetItemsAsync(request.IsDec, request.IsAmount, request.Type, request.Search, request.SelectedCode);
        return new()
        {
            Data = items
        };
    }
}
