/*
 * Works out the extra invoice charges for a restaurant order and adds them to the order's summary.
 * Handle takes the document type code from the request, or else from the top sale document type,
 * and loads the charge settings through the mediator. It keeps active charges whose sale models
 * include the order's mapped sale type, and can skip the service fee. CalculateChargePrice returns
 * price, tax and toll for each charge, using GetShippingCost for shipping. Only charges with a
 * positive price are appended to request.OrderData.Summaries.ChargeInvoices, and the handler
 * returns Unit.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Product;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed class GetCalculateInvoiceChargesHandler : IRequestHandler<GetCalculateInvoiceChargesQuery, Unit>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private IMediator _mediator;

    public GetCalculateInvoiceChargesHandler(IUnitOfWorkContext unitOfWorkContext, IMediator _mediator)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._mediator = _mediator;
    }

    public async Task<Unit> Handle(GetCalculateInvoiceChargesQuery request, CancellationToken cancellationToken)
    {
        // Passed to CalculateChargePrice as the document type for the value-added lookup of every
        // charge.
        long documentTypeCode = 0;
        if (request.DocumentTypeCode.HasValue)
        {
            documentTypeCode = request.DocumentTypeCode.Value;
        }
        else
        {
            documentTypeCode = (await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale)).Code;
        }

        var generalCostsSetting = await _mediator.Send(new GetSefarooInvoiceChargeQuery(), cancellationToken);

        // This filter is deferred, so it runs when the loop below enumerates it.
        var activeCharges = generalCostsSetting.Data.Where(c => c.IsActive);

        // With -1 as the default, the skip check below matches nothing unless a real service-fee
        // product code was loaded.
        var serviceCostProductCode = -1L;
        if (request.OrderData.RemoveServiceCost)
            serviceCostProductCode = (await _mediator.Send(new GetSefarooInvoiceChargeQuery() { Key = "ServiceFee" })).Data.First().ProductCode;


        foreach (var charge in activeCharges)
        {
            if (request.OrderData.RemoveServiceCost && serviceCostProductCode > 0 && charge.ProductCode == serviceCostProductCode)
                continue;

            // Reads SaleType.Value, so the order must have a sale type. For example, sale type 1
            // maps to 2, which the charge's SaleModels must contain.
            short saleModel = MapSaleModel((short)request.OrderData.SaleType.Value);

            if (charge.SaleModels.Contains(saleModel))
            {
                // Item1 is the price, Item2 the tax and Item3 the toll.
                var chargePrice = await CalculateChargePrice(charge, request.OrderData, documentTypeCode);

                var chargeInvoice = new ChargeInvoice()
                {
                    NameInFactor = charge.NameInFactor,
                    ProductCode = charge.ProductCode,
                    ProductName = charge.ProductName,
                    Price = chargePrice.Item1,
                    Tax = chargePrice.Item2,
                    Toll = chargePrice.Item3

                };
                // Charges that come to zero are left out, such as a tip that is not in the basket.
                if (chargeInvoice.Price > 0)
                {
                    request.OrderData.Summaries.ChargeInvoices.Add(chargeInvoice);
                }
            }
        }

        return Unit.Value;
    }

    /// <summary>
    /// Returns (price, tax, toll) for one charge. Tax and toll are percentages of the price from
    /// the product's value-added entry, and both are zero when no entry exists. Percent charges are
    /// taken from primary order lines after their discounts.
    /// </summary>
    private async Task<Tuple<decimal, decimal, decimal>> CalculateChargePrice(InvoiceChargeSettingDto charge, Order orderData, long? documentTypeCode)
    {
        // The date used for the value-added lookup is the system date of RegDateLocal, or the
        // current time when that conversion gives null.
        var productValueAdded = await _mediator.Send(new GetValueAddedByProductCodeQuery()
        {
            DocumentTypeCode = documentTypeCode,
            FactorDate = DateExtensions.GetSystemDate(orderData.RegDateLocal) ?? DateTime.Now,
            ProductCode = charge.ProductCode
        });


        decimal totalDiscount = 0;
        foreach (var item in orderData.OrderDetails.Where(s => s.IsPrimary))
        {
            // Example: a discount of 150 adds 150. A discount of 10 on a line with SumPrice 2000
            // adds 2000 * 10 / 100 = 200.
            if (item.Discount != 0)
            {
                if (item.Discount > 100) // مبلغ
                {
                    totalDiscount += item.Discount;
                }
                else // درصد
                {
                    totalDiscount += ((item.SumPrice * item.Discount) / 100);
                }
            }
        }

        if (!productValueAdded.Data.Any())
        {


            // Without a value-added entry, each branch returns its price with tax and toll both
            // zero.
            switch (charge.Key)
            {
                case "ShippingCostService":
                    return new Tuple<decimal, decimal, decimal>(GetShippingCost(orderData, charge), 0, 0);

                case "TipCostService":
                    var tipCostInfo = orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode);
                    return new Tuple<decimal, decimal, decimal>((tipCostInfo == null) ? 0 : tipCostInfo.SumPrice, 0, 0);

                default:
                    if (charge.IsPercent)
                    {
                        // Example: primary lines sum to 10000, discounts total 1000 and Value is
                        // 10, so Floor(9000 * 10 / 100) = 900.
                        var totalPrice = Math.Floor(((orderData.OrderDetails.Where(x => x.IsPrimary).Sum(x => x.SumPrice) - totalDiscount) * charge.Value) / 100);
                        return new Tuple<decimal, decimal, decimal>(totalPrice, 0, 0);

                    }
                    else
                    {
                        return new Tuple<decimal, decimal, decimal>(charge.Value, 0, 0);
                    }
            }
        }
        else
        {

            decimal totalPrice = 0;
            decimal tax = 0;
            decimal toll = 0;
            // Only the first value-added entry is used.
            var valudAdded=productValueAdded.Data.First();
            if(charge.Key == "ShippingCostService")
            {
                totalPrice=GetShippingCost(orderData, charge);

                // Example: a price of 900 with Tax 9 gives Floor(81) = 81. Toll below is computed
                // the same way.
                tax = Math.Floor((totalPrice * valudAdded.Tax)/100);
                toll = Math.Floor((totalPrice * valudAdded.Toll) / 100);


            }
            else if(charge.Key== "TipCostService")
            {
                totalPrice = orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode)?.SumPrice ?? 0;

                tax = Math.Floor((totalPrice * valudAdded.Tax) / 100);
                toll = Math.Floor((totalPrice * valudAdded.Toll) / 100);

            }
            else
            {
                totalPrice = charge.IsPercent ? Math.Floor(((orderData.OrderDetails.Where(x => x.IsPrimary).Sum(x => x.SumPrice) - totalDiscount) * charge.Value) / 100) : charge.Value; ;


                tax = Math.Floor((totalPrice * valudAdded.Tax) / 100);
                toll = Math.Floor((totalPrice * valudAdded.Toll) / 100);

            }
           

           
          return new Tuple<decimal, decimal, decimal>(totalPrice, tax, toll);
        }

    }

    /// <summary>
    /// A basket product with the charge's product code sets the shipping cost. Otherwise the
    /// order's ShippingCost is used, and when that is zero the charge's configured Value is used.
    /// </summary>
    private decimal GetShippingCost(Order orderData, InvoiceChargeSettingDto charge)
    {
        if (orderData.BasketData.Products.Any(x => x.ProductCode == charge.ProductCode))
        {

            // SingleOrDefault throws if more than one basket product has this code.
            return orderData.BasketData.Products.SingleOrDefault(x => x.ProductCode == charge.ProductCode)?.SumPrice ?? 0;
        }
        else
        {
            if (orderData.ShippingCost == 0)
            {
                return charge.Value;
            }
            else
            {
                return orderData.ShippingCost;
            }

        }


    }
    /// <summary>
    /// Turns the order's sale type into the code compared against a charge's SaleModels: 1→2, 2→3,
    /// 3→1, and anything else→0.
    /// </summary>
    private short MapSaleModel(short model)
    {
        return model switch
        {
            1 => 2,
            2 => 3,
            3 => 1,
            _ => 0
        };
    }

}
