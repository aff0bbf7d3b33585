/*
 * Creates a product and returns its code. The handler builds the Product aggregate from the
 * command and attaches its child collections and service accounts. It inserts the product through
 * the unit of work's product repository, then sends an UpdatePriceListCommand through MediatR to
 * seed prices, and finally writes the thumbnail under the web root. The validator checks the
 * product id and the barcodes against the repository and pulls in ProductCommandValidator's shared
 * rules.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Price;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Features.Sale.Price.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Commands
{
    /// <summary>
    /// Adds a nullable Code to the shared product fields, but Handle never reads it; the code it
    /// returns always comes from the created entity.
    /// </summary>
    public class CreateProductCommand : ProductCommandDto, IRequest<BaseCommandResponse<long>>
    {
        public long? Code { get; set; }
    }

    /// <summary>
    /// The six injected services are held for the handler's lifetime; the unit of work itself is
    /// fetched anew on every Handle call.
    /// </summary>
    internal sealed class CreateProductCommandHandler : IRequestHandler<CreateProductCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMapper _mapper;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        private readonly ITokenHelper _tokenHelper;
        private readonly IWebHostEnvironment _hostingEnvironment;

        public CreateProductCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IWebHostEnvironment hostingEnvironment)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mapper = mapper;
            _translate = translate;
            _mediator = mediator;
            _tokenHelper = tokenHelper;
            _hostingEnvironment = hostingEnvironment;
        }

        /// <summary>
        /// Builds the entity, adds its children, persists it and then prices it, and reports
        /// entity.Code with a translated success message.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateProductCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // BarcodeType is cast to int. A null TrackingStates becomes "0"; otherwise each state
            // goes through ToInt(-1) and the results are joined with commas.
            var entity = new RENNOTIA.Valtelix.Domain.Entities.Store.ProductAggregate.Product(
                request.Name
                , request.Id
                , request.Made
                , request.BuyPrice
                , request.SalePrice
                , request.IsServices
                , (int)request.BarcodeType
                , request.TaxInPrice
                , request.CanReturn
                , request.PicThumb
                , request.TechnicalCode
                , request.TaxId
                , request.FinanceDepartmentGroup
                , TrackingStates: request.TrackingStates == null ? "0" : request.TrackingStates.Select(x => x.ToInt(-1)).Join(",")
                , request.TaxTypeCode
                , request.IsInEShop
                , request.Model
                , request.Shelf
                , request.OrderCountMax
                , request.OrderCountDefault
                , request.OrderCountAlarm
                , request.Summary
                , request.CanSale
                , request.UnitCode
                , request.GroupCode
                , request.Weight
                , request.Volume
                , request.NatureCode
                );

            // The null-conditional calls skip a null list entirely; non-null items are added in
            // list order, each through its own entity method.
            request.Barcodes?.ForEach(x => { entity.AddBarcode(x); });
            request.Stores?.ForEach(x => { entity.AddStore(x); });
            request.SecondaryUnits?.ForEach(x => { entity.AddUnit(x.Code, x.Ratio, x.Weight, x.Volume, x.IsVariableRate, x.IsDefault); });
            request.PropertyValues?.ForEach(x => { entity.AddPropertyValue(x.Barcode, x.Value1, x.Value2, x.Value3, x.Value4, x.Value5, x.ColorValue1, x.ColorValue2, x.ColorValue3, x.ColorValue4, x.ColorValue5, x.OrderCountAlarm, x.OrderCountDefault, x.BuyPrice, x.Shelf, x.SalePrice); });
            // These calls run even when PropertyNames or UnitCode is null, so any null handling
            // happens inside the entity.
            entity.AddPropertyNames(request.PropertyNames);
            entity.AddUnitLink(request.UnitCode);
            // A null SaleServiceAccount or PurchaseServiceAccount still triggers the call, with
            // all four codes passed as null.
            entity.AddSaleServiceAccount(request.SaleServiceAccount?.SubsidiaryCode, request.SaleServiceAccount?.DetailCode, request.SaleServiceAccount?.CostCenterCode, request.SaleServiceAccount?.ProjectCode);
            entity.AddPurchaseServiceAccount(request.PurchaseServiceAccount?.SubsidiaryCode, request.PurchaseServiceAccount?.DetailCode, request.PurchaseServiceAccount?.CostCenterCode, request.PurchaseServiceAccount?.ProjectCode);

            // A null Modifiers list is skipped; otherwise each value is added one at a time as a
            // short.
            if (request.Modifiers != null)
            {
                foreach (short modifier in request.Modifiers)
                {
                    entity.AddModifier(modifier);
                }
            }
            

            
            // The price list step runs after the insert because it reads entity.Code and each
            // property value's Code.
            await unitOfWork.ProductRepository.InsertAsync(entity);
            await InsertPriceListAsync(entity);

            // The thumbnail is written only when PicThumb has content, to the login's product
            // image folder under WebRootPath, named entity.Id plus ".jpg". Any exception is
            // caught, so a failed write does not change the response.
            if (entity.PicThumb.IsNotEmpty())
            {
                try
                {
                    File.WriteAllBytes(Path.Combine(_hostingEnvironment.WebRootPath, _tokenHelper.LoginInfo.ProductImageFolderPath, entity.Id + ".jpg"), entity.PicThumb);
                }
                catch
                {
                }
            }

            // Data carries the entity's Code, and the translated template is filled with the
            // request's Name.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = string.Format(_translate.ProductCreatedSuccessfully, request.Name)
            };
        }
        /// <summary>
        /// Builds one price row per property value, with Price0 set to that value's SalePrice. For
        /// example, two property values give two rows keyed by their codes, and none gives a single
        /// product-level row.
        /// </summary>
        private async Task InsertPriceListAsync(Domain.Entities.Store.ProductAggregate.Product entity)
        {
            var priceLists = new List<PriceListCommandDto>();
            if (entity.PropertyValues != null && entity.PropertyValues.Any())
            {
                foreach (ProductPropertyValue color in entity.PropertyValues)
                {
                    priceLists.Add(new PriceListCommandDto
                    {
                        ProductCode = entity.Code,
                        UnitCode = entity.UnitCode,
                        PropertyCode = color.Code,
                        Price0 = color.SalePrice.ToDecimal()
                    });
                }
            }
            // Reached when there are no property values; the row takes the product's own SalePrice
            // and has no PropertyCode.
            if (priceLists.Count == 0)
            {
                priceLists.Add(new PriceListCommandDto
                {
                    ProductCode = entity.Code,
                    UnitCode = entity.UnitCode,
                    Price0 = entity.SalePrice.ToDecimal()
                });
            }
            // All rows go out in one UpdatePriceListCommand, so the prices are stored by that
            // command's handler rather than here.
            await _mediator.Send(new UpdatePriceListCommand { PriceList = priceLists });
        }

    }


    #region Validation

    public sealed class CreateProductCommandValidator : AbstractValidator<CreateProductCommand>
    {
        public CreateProductCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IConfiguration configuration)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Id is turned into a string with ToStringEmpty before the repository uniqueness check
            // runs.
            RuleFor(p => p.Id)
                .MustAsync(async (id, token) => await unitOfWork.ProductRepository.IsUniqueIdAsync(id.ToStringEmpty()))
                .WithMessage(translate.GetValue("شناسه کالا تکراری است"));

            // The barcode check runs only when Barcodes holds at least one item; a null or empty
            // list skips it.
            When(a => a.Barcodes?.Count > 0, () =>
            {
                RuleFor(p => p.Barcodes)
                .CustomAsync(async (barcodes, context, token) =>
                {
                    // Each duplicate the repository returns adds its own failure, so three
                    // duplicates yield three messages.
                    var dups = await unitOfWork.ProductRepository.GetDuplicateBarcodes(barcodes);
                    foreach (var dup in dups)
                    {
                        context.AddFailure(string.Format(translate.GetValue("بارکد {0} تکراری است"), dup));
                    }
                });
            });
            // Include merges ProductCommandValidator's rules into this validator, so both sets are
            // checked on every create.
            Include(new ProductCommandValidator(unitOfWorkContext, translate, configuration));
        }
    }

    #endregion
}
