/*
 * Merges several restaurant invoices, chosen by serial number, into one read-only order.
 * HandleAsync queries the hall orderings that are serving, not canceled and not reserved, and puts
 * them in a DTO together with the chosen serials. It then loads each invoice through the mediator.
 * BuildGroupedOrder adds up the invoice totals and merges the items by product code. Products on
 * the mediator's charge-product list are marked non-primary and also listed as charge invoices.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Models;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.Restaurant;

public class SelectedOrdersChartForMergingUseCase(IMediator mediator)
        : ISelectedOrdersChartForMergingUseCase
{
    private IMediator _mediator = mediator;

    public async Task<Order> HandleAsync(SelectedOrdersChartForMergingInput input, CancellationToken ct)
    {


        var hallOrderings = await _mediator.Send(new GetAllHallOrderingQuery()
        {
            IsCanceled = false,
            IsServing = true,
            IsReserve = false
        }, ct);

        var model = new HallOrderingsWithSelectedSerialDto();
        model.SelectedInvoiceSerials = input.SerialNumbers;
        model.HallOrdering = hallOrderings.Data.Result.ToList();

        //****   بازیابی  صورتحساب ها با شماره سریال
        var invoices = new List<OrderingInvoiceDto>();

        // Invoices are loaded one at a time, in the order the serials are given. If a serial
        // appears twice, its invoice is loaded and counted twice.
        foreach (var serial in input.SerialNumbers)
        {
            var info = await _mediator.Send(new GetOrderingInvoiceQuery { Serial = serial }, ct);
            invoices.Add(info.Data);
        }

        return BuildGroupedOrder(invoices, ct).Result;
    }


    private async Task<Order> BuildGroupedOrder(List<OrderingInvoiceDto> invoices, CancellationToken ct)
    {
        // The merged order is only for display: it cannot be edited and is shown only as an item
        // list.
        var groupedOrder = new Order
        {
            OnlyShowOrderList = true,
            Editable = false,
            FactorCode = -1,
            Summaries = new Summary()
        };

        var productsChargeRes = await _mediator.Send(new GetSefarooInvoiceChargeQuery(), ct);

        // This is a deferred projection, so the charge list is read again each time a product code
        // is checked against it.
        var productsCharge = productsChargeRes.Data.Select(x => x.ProductCode);
        // Header totals come from each invoice's own sums, not from the merged items. For example,
        // invoices with SumPrice 120 and 80 give 200.
        groupedOrder.Summaries.SumPrice = invoices.Sum(x => x.SumPrice);
        groupedOrder.Summaries.SumDiscount = invoices.Sum(x => x.SumDiscount);
        groupedOrder.Summaries.SumValueAdded = invoices.Sum(x => x.SumValueAdded);
        groupedOrder.Summaries.SumNetPrice = invoices.Sum(x => x.SumNetPrice);

        // An invoice whose Items is null adds no items.
        var allItems = invoices.SelectMany(x => x.Items ?? []).ToList();

        //Add Items
        foreach (var g in allItems.GroupBy(x => x.ProductCode)
            .Select(g => new
            {
                ProductCode = g.Key,
                ProductName = g.First().ProductName,
                Qty = g.Sum(x => x.Qty),
                SumPrice = g.Sum(x => x.SumPrice),
                Discount = g.Sum(x => x.Discount),
                NetPrice = g.Sum(x => x.NetPrice),
                Tax = g.Sum(x => x.Tax),
                Toll = g.Sum(x => x.Toll),
                ValueAdded = g.Sum(x => x.ValueAdded),
                IsPrimary = productsCharge.Any(p => p == g.Key).Not(),

                Modifiers = g
                    .SelectMany(x => x.Modifiers ?? [])
                    
                    .ToList()
            })
            .ToList())
        {
            // Each product code becomes one detail line. Its name comes from the first item in the
            // group and its amounts are summed. For example, 2 of a product on one invoice and 3
            // on another give Qty 5. Modifiers from every merged item are appended as they are,
            // with no deduplication.
            var orderItem = new OrderDetail
            {
                ProductCode = g.ProductCode,
                ProductName = g.ProductName,
                Qty = g.Qty,
                SumPrice = g.SumPrice,
                Discount = g.Discount,
                NetPrice = g.NetPrice,
                Tax = g.Tax,
                Toll = g.Toll,
                IsPrimary = g.IsPrimary,
                
            };

            // ⭐ ⭐ ⭐ واقعاً Modifier ها اضافه می‌شوند
            foreach (var m in g.Modifiers)
            {
                orderItem.Modifiers.Add(new Modifier
                {
                    Name = m.Name,
                    Price = m.Price,
                    Code = m.Code
                });
            }

            groupedOrder.OrderDetails.Add(orderItem);
        }

      

        // ChargeInvoices
        foreach (var g in allItems
                 .Where(x => productsCharge.Contains(x.ProductCode))
                 .GroupBy(x => x.ProductCode).ToList())
        {
            // A charge product shows up both as a non-primary detail line and here as a charge
            // invoice.
            var productCode = g.Key;

            // The group keys come from this same list, so a match is expected. If codes repeat,
            // the first entry supplies the NameInFactor.
            var extraCharge = productsChargeRes.Data
                .FirstOrDefault(x => x.ProductCode == productCode);

            if (extraCharge is not null)
            {
                // The charge price is that product's SumPrice added up across every chosen
                // invoice.
                var sumPrice = g.Sum(x => x.SumPrice);
                groupedOrder.Summaries.ChargeInvoices.Add(
                    new ChargeInvoice
                    {
                        NameInFactor = extraCharge.NameInFactor,
                        ProductCode = productCode,
                        Price = sumPrice
                    }
                );
            }
        }
        return groupedOrder;
    }
}
