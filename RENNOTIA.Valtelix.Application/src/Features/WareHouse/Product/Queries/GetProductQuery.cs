/*
 * Loads one product's detail by code and shapes it for display. The repository returns flat group,
 * unit, tax and barcode-type columns. The handler wraps these into nested code/name objects, then
 * resolves the names of up to six accounting references on the sale and purchase service accounts.
 * Each name lookup is a separate awaited call on the same unit of work, made only when that
 * reference is present.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductQuery : IRequest<BaseCommandResponse<ProductDetailDto>>
{
    public string Id { get; set; }
    /// <summary>
    /// Defaults to null, but the handler reads Code.Value, so a request without Code throws
    /// InvalidOperationException.
    /// </summary>
    public long? Code { get; set; } = null;
}

internal class GetProductQueryHandler : IRequestHandler<GetProductQuery, BaseCommandResponse<ProductDetailDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public GetProductQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<ProductDetailDto>> Handle(GetProductQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.ProductRepository.GetProductByCode(request.Code.Value);
        // An unknown code yields a normal response with null Data, not an error.
        if (result == null)
            return new BaseCommandResponse<ProductDetailDto> { Data = null };

        // The four nested objects are rebuilt from the flat fields of the same result, so they
        // always mirror those fields. An existing nested value is overwritten.
        result.Group = new()
        {
            Code = result.GroupCode,
            Name = result.GroupName
        };

        result.MainUnit = new()
        {
            Code = result.UnitCode,
            Name = result.UnitName
        };

        result.Tax = new()
        {
            Code = result.TaxTypeCode,
            Name = result.TaxTypeName,
        };

        result.BarcodeType = new()
        {
            Name = result.BarcodeTypeName,
            Code = result.BarcodeTypeCode
        };

        // The null-conditional check skips the lookup when either the service account or its code
        // is missing. The same pattern repeats for cost center and project on both accounts, and
        // all six use DetailAccountRepository.GetNameAsync.
        if (result.SaleServiceAccount?.DetailCode != null)
            result.SaleServiceAccount.DetailName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.DetailCode.Value);

        if (result.SaleServiceAccount?.CostCenterCode != null)
            result.SaleServiceAccount.CostCenterName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.CostCenterCode.Value);

        if (result.SaleServiceAccount?.ProjectCode != null)
            result.SaleServiceAccount.ProjectName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.ProjectCode.Value);

        // The purchase-side lookups run after the sale side, one at a time, because each awaits
        // before the next starts.
        if (result.PurchaseServiceAccount?.DetailCode != null)
            result.PurchaseServiceAccount.DetailName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.DetailCode.Value);

        if (result.PurchaseServiceAccount?.CostCenterCode != null)
            result.PurchaseServiceAccount.CostCenterName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.CostCenterCode.Value);

        if (result.PurchaseServiceAccount?.ProjectCode != null)
            result.PurchaseServiceAccount.ProjectName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.ProjectCode.Value);

        return new()
        {
            Data = result
        };
    }
}
