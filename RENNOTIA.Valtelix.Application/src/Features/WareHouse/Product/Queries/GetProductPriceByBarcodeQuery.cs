/*
 * Looks up price details for a product by barcode within one store. The handler hands the store
 * code and barcode to the product repository and returns its ProductPriceLiteDto inside a
 * BaseCommandResponse, with no change and no not-found check.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductPriceByBarcodeQuery : IRequest<BaseCommandResponse<ProductPriceLiteDto>>
{
    public string Barcode { get; set; }
    public long StoreCode { get; set; }
}

internal sealed class GetProductPriceByBarcodeQueryHandler : IRequestHandler<GetProductPriceByBarcodeQuery, BaseCommandResponse<ProductPriceLiteDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public GetProductPriceByBarcodeQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<ProductPriceLiteDto>> Handle(GetProductPriceByBarcodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // If the repository finds nothing, whatever it returns, including null, becomes Data, so
        // callers must check for a missing price themselves.
        var productInventoryList = await unitOfWork.ProductRepository.GetProductPriceByBarcodeAsync(request.StoreCode, request.Barcode);

        return new BaseCommandResponse<ProductPriceLiteDto> { Data = productInventoryList };
    }
}
