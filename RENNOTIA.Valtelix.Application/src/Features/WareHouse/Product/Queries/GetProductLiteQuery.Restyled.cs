/*
 * Loads a single lightweight product by its code, optionally narrowed by a property code, and
 * returns whatever the repository yields as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
public class GetProductLiteQuery : IRequest<BaseCommandResponse<ProductLiteDto>>
{
    public long Code { get; set; }
    /// <summary>
    /// Null passes no property to the lookup. A value selects the product variant with that
    /// property code.
    /// </summary>
    public long? PropertyCode { get; set; }
}
internal sealed class GetProductLiteQueryHandler :  IRequestHandler<GetProductLiteQuery, BaseCommandResponse<ProductLiteDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetProductLiteQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ProductLiteDto>> Handle(GetProductLiteQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // No null check follows: a missing product comes back as null Data in an otherwise normal
        // response.
        var result = await unitOfWork.ProductRepository.GetLiteAsync(request.Code, request.PropertyCode);

        return new()
        {
            Data = result
        };
    }
}
