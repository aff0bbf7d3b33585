/*
 * Looks up a product's lite price record by barcode within a given store. The handler sends the
 * store and barcode straight to the repository. It returns the result without further processing,
 * so a null from the repository becomes null Data.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using Utils.Json;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Both fields are required inputs: the barcode identifies the product and StoreCode selects the
/// store whose price applies.
/// </summary>
public class GetProductPriceByBarcodeQuery : IRequest<BaseCommandResponse<ProductPriceLiteDto>>
{
    public string Barcode { get; set; }
    public long StoreCode { get; set; }
}

internal sealed class GetProductPriceByBarcodeQueryHandler :
    IRequestHandler<GetProductPriceByBarcodeQuery, BaseCommandResponse<ProductPriceLiteDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetProductPriceByBarcodeQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ProductPriceLiteDto>> Handle(GetProductPriceByBarcodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // StoreCode is passed before Barcode, matching the repository's parameter order rather
        // than the property order on the query.
        var result = await unitOfWork.ProductRepository.GetProductPriceByBarcodeAsync(request.StoreCode, request.Barcode);
        return new()
        {
            Data = result
        };
    }
}
