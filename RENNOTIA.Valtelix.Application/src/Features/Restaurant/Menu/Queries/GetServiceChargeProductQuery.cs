/*
 * Builds priced entries for the service-charge product and the shipping-cost product. The handler
 * looks up the top sale document type first. For each of the two products the repository finds, it
 * sends CalculateProductPriceQuery through the mediator and copies the product's identity fields
 * and the first price row into a MenuProductPriceDto. The result holds zero, one or two entries,
 * with service charge before shipping cost.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    /// <summary>
    /// Takes no parameters; both products are located by the repository.
    /// </summary>
    public class GetServiceChargeProductQuery : IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>?>>
    {
    }

    public sealed class GetServiceChargeProductQueryHandler : IRequestHandler<GetServiceChargeProductQuery, BaseCommandResponse<IEnumerable<MenuProductPriceDto>?>>
    {
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly IMediator mediator;

        public GetServiceChargeProductQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.mediator = mediator;
        }

        public async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>?>> Handle(GetServiceChargeProductQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Fetched once up front and shared by both price calculations, even when neither
            // product exists.
            var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);

            var result = new List<MenuProductPriceDto>();

            var serviceChargeProduct = await unitOfWork.ProductRepository.GetServiceChargeProductAsync();
            // A missing product is skipped rather than failing; for example, when only a shipping
            // product exists, the result has one item.
            if (serviceChargeProduct != null)
            {
                // Priced with price list type 0, the current local time and the sale document
                // type, with one product per query carrying its own unit code.
                var serviceChargeProductPrice = (await mediator.Send(new CalculateProductPriceQuery()
                {
                    PriceListTypeCode = 0,
                    Date = DateTime.Now,
                    DocumentTypeCode = documentType.Code.ToInt(),
                    Products = [new RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product.ProductPriceParamDto() {
                        Code = serviceChargeProduct.Code,
                        UnitCode =  serviceChargeProduct.UnitCode
                    }]
                })).Data;

                // Every price field reads the first row, so the price query must return at least
                // one row; First() throws on an empty sequence.
                result.Add(new MenuProductPriceDto
                {
                    Code = serviceChargeProduct.Code,
                    Name = serviceChargeProduct.Name,
                    UnitCode = serviceChargeProduct.UnitCode,
                    TaxInPrice = serviceChargeProduct.TaxInPrice,
                    ProductNature = serviceChargeProduct.Nature,
                    Price = serviceChargeProductPrice.First().Price,
                    Discount = serviceChargeProductPrice.First().Discount,
                    DiscountIsPercent = serviceChargeProductPrice.First().DiscountIsPercent,
                    Tax = serviceChargeProductPrice.First().Tax,
                    Toll = serviceChargeProductPrice.First().Toll,
                });

            }

            // Same steps as the service-charge block, so a change to the pricing parameters has to
            // be made in both blocks.
            var shippingCostProduct = await unitOfWork.ProductRepository.GetShippingCostProductAsync();
            if (shippingCostProduct != null)
            {
                var shippingCostProductPrice = (await mediator.Send(new CalculateProductPriceQuery()
                {
                    PriceListTypeCode = 0,
                    Date = DateTime.Now,
                    DocumentTypeCode = documentType.Code.ToInt(),
                    Products = [new RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product.ProductPriceParamDto() {
                        Code = shippingCostProduct.Code,
                        UnitCode =  shippingCostProduct.UnitCode
                    }]
                })).Data;

                result.Add(new MenuProductPriceDto
                {
                    Code = shippingCostProduct.Code,
                    Name = shippingCostProduct.Name,
                    UnitCode = shippingCostProduct.UnitCode,
                    TaxInPrice = shippingCostProduct.TaxInPrice,
                    ProductNature = shippingCostProduct.Nature,
                    Price = shippingCostProductPrice.First().Price,
                    Discount = shippingCostProductPrice.First().Discount,
                    DiscountIsPercent = shippingCostProductPrice.First().DiscountIsPercent,
                    Tax = shippingCostProductPrice.First().Tax,
                    Toll = shippingCostProductPrice.First().Toll,
                });
            }

            // Returns an empty list, not null, when neither product exists.
            return new BaseCommandResponse<IEnumerable<MenuProductPriceDto>?> { Data = result };
        }
    }
}
