/*
 * Creates a product from a request, stores it, registers its starting prices and saves its
 * thumbnail image to disk. The handler builds the product aggregate from the request's flat fields
 * and attaches each child collection through the aggregate's Add methods. It then inserts the
 * product through the unit of work's product repository and sends a price list update through the
 * mediator. The validator checks the product Id and the barcodes against the repository and pulls
 * in the shared product rules.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Utils.TextExtensions;


namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{
    /// <summary>
    /// Carries every product field inherited from ProductCommandDto; the handler answers with the
    /// new product's Code, not its Id.
    /// </summary>
    public class CreateProductCommand : ProductCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public long? Code { get; set; }
    }
    internal sealed class CreateProductCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate, MediatR.IMediator mediator, ITokenHelper tokenHelper, IWebHostEnvironment hostingEnvironment) : IRequestHandler<CreateProductCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly IMapper _mapper = mapper;
        private readonly ITranslate _translate = translate;
        private readonly IMediator _mediator = mediator;
        private readonly ITokenHelper _tokenHelper = tokenHelper;
        private readonly IWebHostEnvironment _hostingEnvironment = hostingEnvironment;

        /// <summary>
        /// Order matters here: the aggregate is filled, then inserted, then priced, and only then
        /// is the image written, so the price rows and the file name read the entity as it stands
        /// after the insert.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateProductCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // BarcodeType is passed as its int value. Tracking states are each converted by
            // ToInt(-1) and joined with commas, so a null list becomes "0" while an empty list
            // becomes an empty string.
            var entity = new Domain.Entities.Store.ProductAggregate.Product(request.Name, request.Id, request.Made, request.BuyPrice, request.SalePrice, request.IsServices, (int)request.BarcodeType, request.TaxInPrice, request.CanReturn, request.PicThumb, request.TechnicalCode, request.TaxId, request.FinanceDepartmentGroup, request.TrackingStates?.Select(x => x.ToInt(-1)).Join(",") ?? "0", request.TaxTypeCode, request.IsInEShop, request.Model, request.Shelf, request.OrderCountMax, request.OrderCountDefault, request.OrderCountAlarm, request.Summary, request.CanSale, request.UnitCode, request.GroupCode, request.Weight, request.Volume, request.NatureCode);

            // A null list is skipped by the null-conditional call, while an empty list simply adds
            // nothing; each item is handed to the aggregate one at a time.
            request.Barcodes?.ForEach(x => entity.AddBarcode(x));
            request.Stores?.ForEach(x => entity.AddStore(x));
            request.SecondaryUnits?.ForEach(x => entity.AddUnit(x.Code, x.Ratio, x.Weight, x.Volume, x.IsVariableRate, x.IsDefault));
            request.PropertyValues?.ForEach(x => entity.AddPropertyValue(x.Barcode, x.Value1, x.Value2, x.Value3, x.Value4, x.Value5, x.ColorValue1, x.ColorValue2, x.ColorValue3, x.ColorValue4, x.ColorValue5, x.OrderCountAlarm, x.OrderCountDefault, x.BuyPrice, x.Shelf, x.SalePrice));
            // Property names and the unit link are always applied, even when the request leaves
            // them null.
            entity.AddPropertyNames(request.PropertyNames);
            entity.AddUnitLink(request.UnitCode);
            // When an account object is null, all four of its codes reach the aggregate as null
            // rather than the call being skipped.
            entity.AddSaleServiceAccount(request.SaleServiceAccount?.SubsidiaryCode, request.SaleServiceAccount?.DetailCode, request.SaleServiceAccount?.CostCenterCode, request.SaleServiceAccount?.ProjectCode);
            entity.AddPurchaseServiceAccount(request.PurchaseServiceAccount?.SubsidiaryCode, request.PurchaseServiceAccount?.DetailCode, request.PurchaseServiceAccount?.CostCenterCode, request.PurchaseServiceAccount?.ProjectCode);

            if (request.Modifiers is not null)
            {
                foreach (var modifier in request.Modifiers)
                {
                    entity.AddModifier(modifier);
                }
            }

            // The insert runs before the price list, so the price command is only sent for a
            // product the repository has already accepted.
            await unitOfWork.ProductRepository.InsertAsync(entity);

            await InsertPriceListAsync(entity);

            if (entity.PicThumb.IsNotEmpty())
            {
                try
                {
                    // The image path joins the web root, the logged-in user's product image folder
                    // and the entity Id, so an Id of 42 gives "42.jpg" in that folder;
                    // WriteAllBytes replaces any file already there.
                    File.WriteAllBytes(Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, entity.Id + ".jpg"), entity.PicThumb);
                }
                catch
                {

                }
            }

            // The message template is filled with the requested name, not a value read back from
            // the entity.
            return new BaseCommandResponse<long>()
            {
                Data = entity.Code,
                Message = string.Format(_translate.ProductCreatedSuccessfully, request.Name)
            };
        }

        /// <summary>
        /// Builds one price row per property value, each using that variant's own sale price as
        /// Price0 and its property code. When there are no property values, a single row carries
        /// the product's own sale price. The rows are then sent together as one
        /// UpdatePriceListCommand.
        /// </summary>
        private async Task InsertPriceListAsync(Domain.Entities.Store.ProductAggregate.Product entity)
        {
            List<PriceListCommandDto> prices = [];
            if (entity.PropertyValues is not null && entity.PropertyValues.Any())
            {
                foreach (var property in entity.PropertyValues)
                {
                    prices.Add(new PriceListCommandDto()
                    {
                        ProductCode = entity.Code,
                        UnitCode = entity.UnitCode,
                        PropertyCode = property.Code,
                        Price0 = property.SalePrice.ToDecimal()
                    });
                }
            }

            // This fallback means the list sent is never empty: a product without variants still
            // gets exactly one price row.
            if (prices.Count == 0)
            {
                prices.Add(new PriceListCommandDto()
                {
                    ProductCode = entity.Code,
                    UnitCode = entity.UnitCode,
                    Price0 = entity.SalePrice.ToDecimal()
                });
            }

            await _mediator.Send(new UpdatePriceListCommand() { PriceList = prices });
        }
    }

    public sealed class CreateProductCommandValidator : AbstractValidator<CreateProductCommand>
    {
        public CreateProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The Id is turned to a string with ToStringEmpty before the uniqueness lookup, so a
            // null Id is checked as that string.
            RuleFor(p => p.Id).MustAsync(async (id, token) => await unitOfWork.ProductRepository.IsUniqueIdAsync(id.ToStringEmpty())).WithMessage(translate.GetValue("شناسه کالا تکراری است"));

            // The barcode lookup only runs when at least one barcode is given. Every duplicate the
            // repository returns adds its own failure, so three clashing barcodes give three
            // messages.
            When(a => a.Barcodes?.Count > 0, () =>
            {
                RuleFor(p => p.Barcodes).CustomAsync(async (barcodes, context, token) =>
                {
                    var duplicates = await unitOfWork.ProductRepository.GetDuplicateBarcodes(barcodes);
                    foreach (var item in duplicates)
                    {
                        context.AddFailure(string.Format(translate.GetValue("بارکد {0} تکراری است"), item));
                    }
                });
            });

            // The shared product rules are checked alongside the create-only rules above.
            Include(new ProductCommandValidator(unitOfWorkContext, translate, configuration));
        }
    }
}
