/*
 * Fetches the item rows of one factor. The query names the factor by serial and fiscal year. The
 * handler asks the base factor repository for that factor's items and copies them into a list for
 * the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Helpers;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

public class GetRizFactorQuery : IRequest<BaseCommandResponse<List<FactorItemDto>>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
}

internal sealed class GetRizFactorQueryHandler : IRequestHandler<GetRizFactorQuery, BaseCommandResponse<List<FactorItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetRizFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<List<FactorItemDto>>> Handle(GetRizFactorQuery request, CancellationToken cancellationToken)
    {
        // The variable holds the items from GetItemsAsync, not a header. Here serial comes before
        // fiscal year.
        var factorHeader =
            await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetItemsAsync(request.Serial,
                request.FiscalYear);

        // ToList materializes the enumerable so the response carries a concrete list.
        return new BaseCommandResponse<List<FactorItemDto>>()
        {
            Data = factorHeader.ToList()
        };
    }
}
