/*
 * Saves an edited product and then brings its sale price list and thumbnail image file in line
 * with it. Handle loads the stored product by Code and deletes price-list rows for property values
 * the request no longer contains. It then builds a fresh Product from the request, adds its child
 * collections, and saves it through the repository. UpdatePriceListAsync reads that saved entity,
 * so it runs only after UpdateAsync. Last, the thumbnail file is written or deleted, and the
 * handler returns a translated success message.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{
    internal sealed class UpdateProductCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IWebHostEnvironment hostingEnvironment) : IRequestHandler<UpdateProductCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;
        private readonly IMediator _mediator = mediator;
        private readonly ITokenHelper _tokenHelper = tokenHelper;
        private readonly IWebHostEnvironment _hostingEnvironment = hostingEnvironment;

        public async Task<BaseCommandResponse<bool>> Handle(UpdateProductCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var product = await unitOfWork.ProductRepository.GetProductByCode(request.Code);
            // Collects the codes of stored property values whose Code is missing from the request,
            // for example stored 1, 2, 3 and requested 2, 3 give { 1 }; when
            // request.PropertyValues is null the ?? false makes every stored value count as
            // removed.
            var removedPropertiesCode = product.PropertyValues?
                .Where(x => !(request.PropertyValues?.Select(y => y.Code).Contains(x.Code) ?? false))
                .Select(x => x.Code!.Value);

            // removedPropertiesCode is null when the stored product has no PropertyValues
            // collection, and empty when nothing was dropped; in both cases no price rows are
            // deleted.
            if (removedPropertiesCode != null && removedPropertiesCode.Any())
            {
                await unitOfWork.PriceListRepository.DeleteByProductAsync(request.Code, removedPropertiesCode);
            }

            // The entity is built from the request alone and not copied from the loaded product,
            // which is only used above to find removed property codes. TrackingStates are turned
            // into a comma-joined list of ints such as "1,3", with "0" when the list is null.
            var entity = new RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate.Product
            (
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
                trackingState: request.TrackingStates?.Select(x => x.ToInt()).Join(",") ?? 0.ToString(),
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
                code: request.Code
            );

            // Each optional collection is skipped when null.
            request.Barcodes?.ForEach(x => entity.AddBarcode(x));
            request.Stores?.ForEach(x => entity.AddStore(x));
            request.SecondaryUnits?.ForEach(x => entity.AddUnit(x.Code, x.Ratio, x.Weight, x.Volume, x.IsVariableRate, x.IsDefault));
            request.PropertyValues?.ForEach(x => entity.AddPropertyValue(x.Barcode, x.Value1, x.Value2, x.Value3, x.Value4, x.Value5, x.ColorValue1, x.ColorValue2, x.ColorValue3, x.ColorValue4, x.ColorValue5, x.OrderCountAlarm, x.OrderCountDefault, x.BuyPrice, x.Shelf, x.SalePrice, x.Code));
            entity.AddPropertyNames(request.PropertyNames);
            entity.AddUnitLink(request.UnitCode);
            // When no account is given, the null-conditional reads pass four nulls to the entity.
            entity.AddSaleServiceAccount(request.SaleServiceAccount?.SubsidiaryCode, request.SaleServiceAccount?.DetailCode, request.SaleServiceAccount?.CostCenterCode, request.SaleServiceAccount?.ProjectCode);
            entity.AddPurchaseServiceAccount(request.PurchaseServiceAccount?.SubsidiaryCode, request.PurchaseServiceAccount?.DetailCode, request.PurchaseServiceAccount?.CostCenterCode, request.PurchaseServiceAccount?.ProjectCode);
            if (request.Modifiers != null)
            {
                foreach (var item in request.Modifiers)
                {
                    entity.AddModifier(item);
                }
            }
            // The product must be saved before the price list is rebuilt, because
            // UpdatePriceListAsync works from this entity's property values, unit and sale price.
            await unitOfWork.ProductRepository.UpdateAsync(entity);
            await this.UpdatePriceListAsync(entity);
            // The image is named after entity.Id and placed under the web root and the login's
            // product image folder. Any exception from writing or deleting is caught and ignored,
            // so the response reports success either way.
            if (request.PicThumb.IsNotEmpty())
            {
                try
                {
                    var image = Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, string.Concat(entity.Id, ".", "jpg"));
                    File.WriteAllBytes(image, request.PicThumb);
                }
                catch
                {}
            }
            else
            {
                // An empty PicThumb means the product has no thumbnail, so any existing Id.jpg
                // file is deleted.
                try
                {
                    var image = Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, string.Concat(entity.Id, ".", "jpg"));
                    File.Delete(image);
                }
                catch
                {}
            }
            // The product name is formatted into the translated success template.
            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = string.Format(_translate.Format_Product_EditSuccessfully, request.Name)
            };
        }

        /// <summary>
        /// Builds one price row per property value, with Price0 taken from the value's SalePrice
        /// through ToDecimal(0). If there are none, it builds a single product-level row with no
        /// PropertyCode. Price1 to Price6 are copied from the stored row that has the same property
        /// and unit, and the list is sent as an UpdatePriceListCommand through the mediator.
        /// </summary>
        private async Task UpdatePriceListAsync(Domain.Entities.Store.ProductAggregate.Product entity)
        {

            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var priceListCommand = new List<DTOs.Sale.Price.PriceListCommandDto>();
            if (entity.PropertyValues != null && entity.PropertyValues.Any())
            {
                foreach (var item in entity.PropertyValues)
                {
                    priceListCommand.Add(new DTOs.Sale.Price.PriceListCommandDto
                    {
                        ProductCode = entity.Code,
                        UnitCode = entity.UnitCode,
                        PropertyCode = item.Code,
                        Price0 = item.SalePrice.ToDecimal(0),
                    });
                }
            }
            // Also covers a product whose property values are null or empty; the fallback row
            // leaves PropertyCode unset.
            if (priceListCommand.Count == 0)
            {
                priceListCommand.Add(new DTOs.Sale.Price.PriceListCommandDto
                {
                    ProductCode = entity.Code,
                    UnitCode = entity.UnitCode,
                    Price0 = entity.SalePrice.ToDecimal(0)
                });
            }
            // Loads all stored price rows for this product code; .Result reads the repository's
            // returned set.
            var existing = (await unitOfWork.PriceListRepository.GetAllAsync(productCode: entity.Code))
                .Result;

            foreach (var item in priceListCommand)
            {
                // A row matches only when both PropertyCode and UnitCode are equal. If the main
                // unit changed, for example from 2 to 5, nothing matches and Price1 to Price6 keep
                // the DTO's defaults.
                var findExisting = existing.FirstOrDefault(x => x.PropertyCode == item.PropertyCode && x.UnitCode == item.UnitCode);
                if (findExisting != null)
                {
                    item.Price1 = findExisting.Price1;
                    item.Price2 = findExisting.Price2;
                    item.Price3 = findExisting.Price3;
                    item.Price4 = findExisting.Price4;
                    item.Price5 = findExisting.Price5;
                    item.Price6 = findExisting.Price6;
                }
            }
            await _mediator.Send(new UpdatePriceListCommand
            {
                PriceList = priceListCommand
            });
        }
    }
}
