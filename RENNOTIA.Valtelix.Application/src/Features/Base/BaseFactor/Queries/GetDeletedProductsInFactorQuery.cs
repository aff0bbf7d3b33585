/*
 * Looks up deleted products for one factor. The query carries a fiscal year, a serial and the item
 * list. The handler hands all three to the base factor repository and wraps whatever comes back as
 * the response data, adding no checks or message of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;

public class GetDeletedProductsInFactorQuery : IRequest<BaseCommandResponse<IEnumerable<FactorItemLiteDto>>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
    /// <summary>
    /// The null-forgiving initializer only hides the warning; the handler passes this on unchanged,
    /// so callers must set it.
    /// </summary>
    public IEnumerable<FactorItemParamDto> Items { get; set; } = null!;
}

internal sealed class GetDeletedProductsInFactorQueryHandler : IRequestHandler<GetDeletedProductsInFactorQuery,
    BaseCommandResponse<IEnumerable<FactorItemLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDeletedProductsInFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<FactorItemLiteDto>>> Handle(GetDeletedProductsInFactorQuery request,
        CancellationToken cancellationToken)
    {
        // Passes fiscal year before serial, which is the reverse of the property order here and of
        // the items lookup in the Riz query, so keep the order when editing.
        var result = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository
            .GetDeletedProductsAsync(request.FiscalYear, request.Serial, request.Items);

        return new BaseCommandResponse<IEnumerable<FactorItemLiteDto>> { Data = result };
    }
}
