/*
 * Rebuilds an order view model from a saved invoice found by the order's FactorCode and fiscal
 * year. Screen-bound values such as the hall, the sale type override, the edit flags, the action
 * buttons and the basket sizes come from the incoming OrderData. Header fields, totals, line items
 * and modifiers come from the fetched invoice. The configured invoice-charge products mark which
 * lines are non-primary and are also added to the summary as charge entries. When no invoice is
 * found, the incoming OrderData is returned unchanged.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildFactorOrderQuery : IRequest<BaseCommandResponse<Models.Order>>
{
    public Order OrderData { get; set; } = default!;
}

internal sealed class GetBuildFactorOrderQueryHandler(IMediator _mediator) : IRequestHandler<GetBuildFactorOrderQuery, BaseCommandResponse<Order>>
{
    public async Task<BaseCommandResponse<Models.Order>> Handle(GetBuildFactorOrderQuery request, CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new GetOrderingInvoiceQuery { Serial = request.OrderData.FactorCode, FiscalYear = request.OrderData.FiscalYear.ToShort() }, cancellationToken);
        // The charge settings hold the product codes that count as invoice charges rather than
        // ordinary items, and each setting has its own display name for the invoice.
        var chargesInvoiceSetting = await _mediator.Send(new General.KeyValue.Queries.GetSefarooInvoiceChargeQuery(), cancellationToken);
        var productsCharge = chargesInvoiceSetting.Data.Select(x => x.ProductCode).ToList();

        // Without a fetched invoice the caller's OrderData goes back as it is, with no lines or
        // totals added.
        if (response?.Data is null)
        {
            return new BaseCommandResponse<Models.Order> { Data = request.OrderData };
        }

        var fetched = response.Data;
        // SaleType prefers the caller's value and otherwise casts the invoice's number to
        // SaleTypes, staying null when neither has one. SumNetPrice is stored without the rounding
        // amount, which is kept separately: a net of 100,500 with RoundAmount 500 gives 100,000.
        var ls = new Models.Order
        {
            SenderModuleData = request.OrderData.SenderModuleData,
            HallCode = request.OrderData.HallCode,
            Number = fetched.ReferenceCode,
            SaleType = request.OrderData.SaleType ?? (fetched.SaleType.HasValue ? (SaleTypes)fetched.SaleType.Value : null),
            TableCode = fetched.TableCode,
            GuestCount = fetched.GuestCount,
            PagerNo = fetched.PagerNo,
            CustomerCode = fetched.CorrespondentCode,
            CustomerName = fetched.CorrespondentTitle,
            FactorCode = request.OrderData.FactorCode,
            Editable = request.OrderData.Editable,
            ActionButtons = request.OrderData.ActionButtons,
            IssuerUserName = fetched.IssuerUserName,
            ZoneCode = fetched.ZoneCode,
            ZoneName = fetched.ZoneName,
            ShippingCost = fetched.ShippingCost,
            Description = fetched.Summary,
            BasketHeightSize = request.OrderData.BasketHeightSize,
            BasketInnerHeightSize = request.OrderData.BasketInnerHeightSize,
            Summaries = new Models.Summary
            {
                SumValueAdded = fetched.SumValueAdded,
                SumDiscount = fetched.SumDiscount,
                SumNetPrice = fetched.SumNetPrice - fetched.RoundAmount,
                SumPrice = fetched.SumPrice,
                RoundAmount = fetched.RoundAmount
            },
            TakeawayType = fetched.TakeAwayType,
            CashDeskPrintCount = fetched.CashDeskPrintCount,
            StorePrintCount = fetched.StorePrintCount
        };

        // Table status is filled only when the caller asks for it and a table is set. HallCode is
        // copied into a nullable int, so a null hall passes the next check while hall 0 does not.
        if (request.OrderData.TableInfo.AutoFillTableStatus && request.OrderData.TableCode != 0)
        {
            int? hallCode = request.OrderData.HallCode.HasValue ? (int?)request.OrderData.HallCode.Value : null;
            if (hallCode != 0)
            {
                ls.TableInfo = request.OrderData.TableInfo;

                // Lists the hall's orders that are being served and are neither canceled nor
                // reserved, to find every invoice already open on this table.
                var statusSale = await _mediator.Send(new GetAllHallOrderingQuery
                {
                    HallCode = request.OrderData.HallCode,
                    IsServing = true,
                    IsCanceled = false,
                    IsReserve = false
                }, cancellationToken);

                // Every matching invoice serial is converted to long and appended to FactorCodes,
                // so a table with two open invoices adds two codes.
                if (statusSale.Data.Result.Any(x => (int?)x.TableCode == request.OrderData.TableCode))
                {
                    ls.TableInfo.FactorCodes.AddRange(statusSale.Data.Result
                        .Where(x => (int?)x.TableCode == request.OrderData.TableCode)
                        .Select(x => x.InvoiceSerial.ToLong())
                        .ToList());
                }

                ls.TableInfo.TableName = fetched.TableName;
            }
        }

        // Each line gets a row number 10000 higher than the one before, so three items get 10000,
        // 20000 and 30000.
        long rowNo = 0;
        foreach (var item in fetched.Items)
        {
            // A line is primary unless its product code is one of the charge products.
            bool isPrimary = !productsCharge.Any(x => x == item.ProductCode);
            rowNo += 10000;
            // Tax and Toll are copied twice, also into TotalTaxInLine and TotalTollInLine.
            var orderDetail = new OrderDetail
            {
                Code = item.Code,
                RowNo = rowNo,
                ProductName = item.ProductName,
                ProductCode = item.ProductCode,
                SumPrice = item.SumPrice,
                Discount = item.Discount,
                NetPrice = item.NetPrice,
                Qty = item.Qty,
                Description = item.Summary,
                Summary = item.Summary,
                Tax = item.Tax,
                Toll = item.Toll,
                TotalTaxInLine = item.Tax,
                TotalTollInLine = item.Toll,
                IsPrimary = isPrimary,
                HasAutoOpenModifier = item.HasAutoOpenModifier,
                Units = item.Units
            };
            foreach (var modifier in item.Modifiers)
            {
                orderDetail.Modifiers.Add(new Models.Modifier { Name = modifier.Name, Price = modifier.Price, Code = modifier.Code });
            }
            ls.OrderDetails.Add(orderDetail);
        }

        // Charge lines stay in OrderDetails as non-primary lines and are also added here, each
        // with its setting's display name and the line's SumPrice. Two lines of the same charge
        // product add two entries.
        foreach (var item in fetched.Items.Where(x => productsCharge.Contains(x.ProductCode)))
        {
            var charge = chargesInvoiceSetting.Data.FirstOrDefault(x => x.ProductCode == item.ProductCode);
            if (charge != null)
            {
                ls.Summaries.ChargeInvoices.Add(new ChargeInvoice
                {
                    NameInFactor = charge.NameInFactor,
                    ProductCode = item.ProductCode,
                    Price = item.SumPrice
                });
            }
        }

        // OnlyShowOrderList is always taken from the caller.
        ls.OnlyShowOrderList = request.OrderData.OnlyShowOrderList;

        return new BaseCommandResponse<Models.Order> { Data = ls };
    }
}
