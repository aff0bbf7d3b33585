/*
 * Applies an edit to an existing product, looked up by its Code. First it deletes price-list rows
 * for property values the request drops. It then builds a fresh Product entity from the request,
 * with its barcodes, stores, units, property values, accounts and modifiers, and saves it through
 * the product repository. Next it rebuilds the price list from that entity and sends it as an
 * UpdatePriceListCommand through the mediator. Last, it writes or deletes the thumbnail image file
 * under the web root.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands;

internal sealed class UpdateProductCommandHandler : IRequestHandler<UpdateProductCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public UpdateProductCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate,
        IMediator mediator,
        ITokenHelper tokenHelper,
        IWebHostEnvironment hostingEnvironment)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _hostingEnvironment = hostingEnvironment;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateProductCommand request, CancellationToken cancellationToken)
    {
        // Both Handle and UpdatePriceListAsync take their unit of work from the shared context
        // rather than holding one.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var existingProduct = await unitOfWork.ProductRepository.GetProductByCode(request.Code);

        // Selects existing property values whose Code is not in the request. When
        // request.PropertyValues is null, the negated lookup is null and "?? true" selects every
        // existing value. For example, existing codes 1, 2, 3 and requested code 2 give 1 and 3.
        var propertyValues = existingProduct.PropertyValues
            ?.Where(x => !request.PropertyValues?.Select(y => y.Code).Contains(x.Code) ?? true)
            .Select(x => x.Code!.Value);
        // Price-list rows are deleted only when at least one property value is dropped, so the
        // repository is never called with an empty set.
        if (propertyValues?.Any() == true)
            await unitOfWork.PriceListRepository.DeleteByProductAsync(request.Code, propertyValues);

        // Each tracking state goes through ToInt(-1) and the results are joined with commas, so
        // values 1 and 3 give "1,3". A null list is stored as "0".
        var trackingState = request.TrackingStates?.Select(x => x.ToInt(-1)).Join(",") ?? "0";
        #region Convert
        // The existing product is not modified. A new entity is built from the request and passed
        // to UpdateAsync, so any field the request leaves empty is saved as empty.
        var entity = new Domain.Entities.Store.ProductAggregate.Product(
            name: request.Name,
             id: request.Id,
             made: request.Made,
             buyPrice: request.BuyPrice,
             salePrice: request.SalePrice,
             isServices: request.IsServices,
             barcodeType: (int)request.BarcodeType,
             taxInPrice: request.TaxInPrice,
             canReturn: request.CanReturn,
             picThumb: request.PicThumb,
             technicalCode: request.TechnicalCode,
             taxId: request.TaxId,
             financeDepartmentGroup: request.FinanceDepartmentGroup,
             trackingState: trackingState,
             taxTypeCode: request.TaxTypeCode,
             isInEShop: request.IsInEShop,
             model: request.Model,
             shelf: request.Shelf,
             orderCountMax: request.OrderCountMax,
             orderCountDefault: request.OrderCountDefault,
             orderCountAlarm: request.OrderCountAlarm,
             summary: request.Summary,
             canSale: request.CanSale,
             unitCode: request.UnitCode,
             groupCode: request.GroupCode,
             weight: request.Weight,
             volume: request.Volume,
             natureCode: request.NatureCode,
             code: request.Code);

        request.Barcodes?.ForEach(x => { entity.AddBarcode(x); });
        request.Stores?.ForEach(x => { entity.AddStore(x); });
        request.SecondaryUnits?.ForEach(x => { entity.AddUnit(x.Code, x.Ratio, x.Weight, x.Volume, x.IsVariableRate, x.IsDefault); });
        // These property values become entity.PropertyValues, which UpdatePriceListAsync reads to
        // build one price row per value.
        request.PropertyValues?.ForEach(x => { entity.AddPropertyValue(x.Barcode!, x.Value1, x.Value2, x.Value3, x.Value4, x.Value5, x.ColorValue1, x.ColorValue2, x.ColorValue3, x.ColorValue4, x.ColorValue5, x.OrderCountAlarm, x.OrderCountDefault, x.BuyPrice, x.Shelf, x.SalePrice, x.Code); });
        entity.AddPropertyNames(request.PropertyNames);
        entity.AddUnitLink(request.UnitCode);
        entity.AddSaleServiceAccount(request.SaleServiceAccount?.SubsidiaryCode, request.SaleServiceAccount?.DetailCode, request.SaleServiceAccount?.CostCenterCode, request.SaleServiceAccount?.ProjectCode);
        entity.AddPurchaseServiceAccount(request.PurchaseServiceAccount?.SubsidiaryCode, request.PurchaseServiceAccount?.DetailCode, request.PurchaseServiceAccount?.CostCenterCode, request.PurchaseServiceAccount?.ProjectCode);
        if (request.Modifiers != null)
            foreach (var x in request.Modifiers) { entity.AddModifier(x); }
        #endregion

        // The product is saved before the price list is synchronised. The price-list step reads
        // the entity built above, not the stored one.
        await unitOfWork.ProductRepository.UpdateAsync(entity);
        await UpdatePriceListAsync(entity);

        //update picThumb
        if (request.PicThumb.IsNotEmpty())
        {
            try
            {
                // The image is saved as "<Id>.jpg" inside the logged-in user's
                // ProductImageFolderPath under the web root. It is named by the product Id, not by
                // its Code. An exception here is caught, so the command still reports success.
                File.WriteAllBytes(Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, entity.Id + ".jpg"), request.PicThumb);
            }
            catch { }
        }
        else
        {
            try
            {
                // An empty PicThumb removes any stored image file for this product Id.
                File.Delete(Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, entity.Id + ".jpg"));
            }
            catch { }
        }

        #region Response
        // Data is true whenever execution reaches this point, and the message inserts the product
        // name into the translated format.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(_translate.Format_Product_EditSuccessfully, request.Name)
        };
        #endregion
    }

    /// <summary>
    /// Builds one price row per property value, or one product-level row when there are none.
    /// Price0 is set from the sale price, falling back to 0 through ToDecimal(0). Price1 to Price6
    /// are copied from the matching stored row, so only Price0 changes.
    /// </summary>
    private async Task UpdatePriceListAsync(Domain.Entities.Store.ProductAggregate.Product entity)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        List<PriceListCommandDto> priceListCommand = [];
        if (entity.PropertyValues != null && entity.PropertyValues.Any())
        {
            foreach (var x in entity.PropertyValues)
            {
                priceListCommand.Add(new PriceListCommandDto()
                {
                    ProductCode = entity.Code,
                    UnitCode = entity.UnitCode,
                    PropertyCode = x.Code,
                    Price0 = x.SalePrice.ToDecimal(0),
                });
            }
        }
        // This fallback row has no PropertyCode, so it stands for the product as a whole.
        if (priceListCommand.Count == 0)
            priceListCommand.Add(new PriceListCommandDto()
            {
                ProductCode = entity.Code,
                UnitCode = entity.UnitCode,
                Price0 = entity.SalePrice.ToDecimal(0),
            });


        var oldPriceList = (await unitOfWork.PriceListRepository.GetAllAsync(productCode: entity.Code)).Result;
        foreach (var item in priceListCommand)
        {
            // Rows are matched on PropertyCode and UnitCode together. The product-level row, with
            // a null PropertyCode, matches the stored row whose PropertyCode is also null.
            var p = oldPriceList.FirstOrDefault(x => x.PropertyCode == item.PropertyCode && x.UnitCode == item.UnitCode);
            if (p != null)
            {
                item.Price1 = p.Price1;
                item.Price2 = p.Price2;
                item.Price3 = p.Price3;
                item.Price4 = p.Price4;
                item.Price5 = p.Price5;
                item.Price6 = p.Price6;
            }
        }

        await _mediator.Send(new UpdatePriceListCommand()
        {
            PriceList = priceListCommand,
        });
    }
}
