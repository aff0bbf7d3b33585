/*
 * Returns the full detail of one product found by its numeric code. The handler loads the product
 * from the product repository and returns an empty response when it is missing. It builds nested
 * group, unit, tax and barcode-type objects from flat fields. It then resolves display names for
 * the detail, cost center and project codes on the sale and purchase service accounts through the
 * detail account repository, with one awaited call per code present.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductQuery : IRequest<BaseCommandResponse<ProductDetailDto>>
{
    public string Id { get; set; }
    public long? Code { get; set; }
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
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<ProductDetailDto>> Handle(GetProductQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Code must be set: Code.Value throws InvalidOperationException when it is null, before
        // any database call.
        var result = await unitOfWork.ProductRepository.GetProductByCode(request.Code.Value);
        if (result == null)
            return new BaseCommandResponse<ProductDetailDto> { Data = null };
        // The flat group, unit, tax and barcode-type fields are wrapped into nested objects for
        // the client. If the product is not found, an empty response is returned above.
        result.Group = new ProductGroupDto { Code = result.GroupCode, Name = result.GroupName };
        result.MainUnit = new UnitDto { Code = result.UnitCode, Name = result.UnitName };
        result.Tax = new CodeNameModel { Code = result.TaxTypeCode, Name = result.TaxTypeName };
        result.BarcodeType = new CodeNameModel { Name = result.BarcodeTypeName, Code = result.BarcodeTypeCode };

        // The null-conditional check covers both a missing account and a missing code. For
        // example, a sale account with only a project code set causes one lookup and leaves the
        // other two names untouched.
        if (result.SaleServiceAccount?.DetailCode != null)
            result.SaleServiceAccount.DetailName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.DetailCode.Value);
        // Cost center names come from the same detail account repository as detail names, looked
        // up by the cost center code.
        if (result.SaleServiceAccount?.CostCenterCode != null)
            result.SaleServiceAccount.CostCenterName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.CostCenterCode.Value);
        if (result.SaleServiceAccount?.ProjectCode != null)
            result.SaleServiceAccount.ProjectName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.SaleServiceAccount.ProjectCode.Value);

        // Purchase account names are resolved the same way after the sale account, so up to six
        // sequential lookups run per product.
        if (result.PurchaseServiceAccount?.DetailCode != null)
            result.PurchaseServiceAccount.DetailName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.DetailCode.Value);
        if (result.PurchaseServiceAccount?.CostCenterCode != null)
            result.PurchaseServiceAccount.CostCenterName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.CostCenterCode.Value);
        if (result.PurchaseServiceAccount?.ProjectCode != null)
            result.PurchaseServiceAccount.ProjectName = await unitOfWork.DetailAccountRepository.GetNameAsync(result.PurchaseServiceAccount.ProjectCode.Value);
        return new BaseCommandResponse<ProductDetailDto> { Data = result };
    }
}
