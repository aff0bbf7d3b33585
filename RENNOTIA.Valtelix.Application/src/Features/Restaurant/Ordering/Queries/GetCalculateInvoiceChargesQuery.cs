/*
 * Works out the extra invoice charges for an order, such as shipping, tip and other configured
 * fees, and appends them to the order's summary. The handler first settles a document type code.
 * It then loads the charge settings through the mediator and keeps only active charges that apply
 * to the order's mapped sale model. For each one it computes a price, tax and toll, and adds it to
 * OrderData.Summaries.ChargeInvoices when the price is positive. The order is changed in place and
 * the response carries no data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    /// <summary>
    /// The handler adds charges straight into OrderData, so the caller reads the result from the
    /// same order object.
    /// </summary>
    public class GetCalculateInvoiceChargesQuery : IRequest<Unit>
    {
        public Order OrderData { get; set; }
        /// <summary>
        /// When null, the handler uses the top document type under the Sale parent from the
        /// repository.
        /// </summary>
        public long? DocumentTypeCode { get; set; }
    }


    internal sealed class GetCalculateInvoiceChargesHandler : IRequestHandler<GetCalculateInvoiceChargesQuery, Unit>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        public GetCalculateInvoiceChargesHandler(IUnitOfWorkContext unitOfWorkContext, IMediator _mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            this._mediator = _mediator;
        }

        public async Task<Unit> Handle(GetCalculateInvoiceChargesQuery request, CancellationToken cancellationToken)
        {
            long documentTypeCode = 0;
            if (request.DocumentTypeCode.HasValue)
            {
                documentTypeCode = request.DocumentTypeCode.Value;
            }
            else
            {
                documentTypeCode = (await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetTopByParentAsync(Enums.WareHouse.DocumentTypeParent.Sale)).Code;
            }
            // Charge settings come back wrapped in a response, and only its Data list is used.
            var settings = (await _mediator.Send(new GetSefarooInvoiceChargeQuery(), cancellationToken)).Data;

            var invoiceSettings = settings.Where(c => c.IsActive);

            foreach (var charge in invoiceSettings)
            {
                // Maps the order's sale type to the code set used in charge settings; for example,
                // order sale type 1 is matched against SaleModels value 2.
                var saleModel = MapSaleModel((short)request.OrderData.SaleType.Value);
                if (!charge.SaleModels.Contains(saleModel))
                {
                    continue;
                }
                var calculated = await CalculateChargePrice(charge, request.OrderData, documentTypeCode);
                var chargeInvoice = new ChargeInvoice()
                {
                    NameInFactor = charge.NameInFactor,
                    ProductCode = charge.ProductCode,
                    ProductName = charge.ProductName,
                    Price = calculated.Item1,
                    Tax = calculated.Item2,
                    Toll = calculated.Item3
                };
                // Charges that come out as zero, such as a tip with no matching basket item, are
                // not added; a negative price is also skipped.
                if (chargeInvoice.Price > 0)
                {
                    request.OrderData.Summaries.ChargeInvoices.Add(chargeInvoice);
                }
            }

            return Unit.Value;
        }

        /// <summary>
        /// Returns (price, tax, toll). When no value-added rate exists for the charge's product,
        /// tax and toll are zero; otherwise both are taken from the first rate.
        /// </summary>
        private async Task<Tuple<decimal, decimal, decimal>> CalculateChargePrice(InvoiceChargeSettingDto charge, Order orderData, long? documentTypeCode)
        {
            var valueAdded = (await _mediator.Send(new GetValueAddedByProductCodeQuery
            {
                DocumentTypeCode = documentTypeCode,
                FactorDate = orderData.RegDateLocal.GetSystemDate() ?? DateTime.Now,
                ProductCode = charge.ProductCode
            })).Data;
            if (!valueAdded.Any())
            {
                var result = 0m;
                switch (charge.Key)
                {
                    case "ShippingCostService":
                        {
                            result = GetShippingCost(orderData, charge);
                            break;
                        }
                    case "TipCostService":
                        {
                            // SingleOrDefault throws if more than one basket product carries the
                            // charge's product code.
                            var tip = orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode);
                            result = tip == null ? 0 : tip.SumPrice;
                            break;
                        }
                    default:
                        {
                            // For a percent charge with primary details summing to 123457 and
                            // Value 10, the result is Floor(12345.7) = 12345.
                            result = !charge.IsPercent ? charge.Value :
                                    Math.Floor(orderData.OrderDetails.Where(x => x.IsPrimary).Sum(x => x.SumPrice) * charge.Value / 100);
                            break;
                        }
                }
                return new Tuple<decimal, decimal, decimal>(result, 0, 0);
            }
            // logic2 : tax toll add from api 

            decimal service = 0;
            decimal serviceTax = 0;
            decimal serviceToll = 0;
            // Only the first returned rate is applied, even when several come back.
            var tax = valueAdded.First();
            // service
            if (charge.Key == "ShippingCostService")
            {
                service = GetShippingCost(orderData, charge);
                // Tax and toll are each floored separately; a 50000 service at 9 percent tax gives
                // 4500.
                serviceTax = Math.Floor(service * tax.Tax / 100M);
                serviceToll = Math.Floor(service * tax.Toll / 100M);
            }
            else if (charge.Key == "TipCostService")
            {
                service = orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode)?.SumPrice ?? 0;
                serviceTax = Math.Floor(service * tax.Tax / 100M);
                serviceToll = Math.Floor(service * tax.Toll / 100M);
            }
            else
            {
                service = charge.IsPercent ?
                            Math.Floor(orderData.OrderDetails.Where(x => x.IsPrimary).Sum(x => x.SumPrice) * charge.Value / 100) :
                            charge.Value;
                serviceTax = Math.Floor(service * tax.Tax / 100M);
                serviceToll = Math.Floor(service * tax.Toll / 100M);
            }
            return new Tuple<decimal, decimal, decimal>(service, serviceTax, serviceToll);
        }

        /// <summary>
        /// Uses the basket item carrying the charge's product code if there is one. Otherwise it
        /// uses the order's ShippingCost when that is non-zero, and falls back to the setting's
        /// Value last.
        /// </summary>
        private decimal GetShippingCost(Order orderData, InvoiceChargeSettingDto charge)
        {
            return orderData.BasketData.Products.Any(x => x.ProductCode == charge.ProductCode)
                ? orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode)?.SumPrice ?? 0
                : orderData.ShippingCost != 0
                    ? orderData.ShippingCost
                    : charge.Value;
        }

        /// <summary>
        /// Codes 1, 2 and 3 are rotated to 2, 3 and 1; any other code becomes 0, which only matches
        /// settings that list 0.
        /// </summary>
        private short MapSaleModel(short model)
        {
            return model switch
            {
                1 => 2,
                2 => 3,
                3 => 1,
                _ => 0,
            };
        }

    }


}
