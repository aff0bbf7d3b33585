/*
 * Rebuilds an order from a reserved shop invoice looked up by the order's ReserveCode. More header
 * values are kept from the caller than in the factor builder. After the header, the table status
 * and the lines are copied, a separate charge-calculation request is sent with the new order.
 * SumNetPrice is then recomputed from the summary totals and the charge entries. A missing reserve
 * invoice returns the incoming OrderData unchanged.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildReserveOrderQuery : IRequest<BaseCommandResponse<Order>>
{
    public Order OrderData { get; set; } = default!;
}

internal sealed class GetBuildReserveOrderQueryHandler(IMediator _mediator) : IRequestHandler<GetBuildReserveOrderQuery, BaseCommandResponse<Order>>
{
    public async Task<BaseCommandResponse<Models.Order>> Handle(GetBuildReserveOrderQuery request, CancellationToken cancellationToken)
    {
        var response = await _mediator.Send(new Sale.ShopInvoice.Queries.GetReserveShopInvoceQuery { Serial = request.OrderData.ReserveCode });
        if (response?.Data is null)
        {
            return new BaseCommandResponse<Models.Order> { Data = request.OrderData };
        }

        // Charge settings are read only after a reserve invoice exists. productsCharge is left as
        // a deferred projection, so it is enumerated again for each line below.
        var chargesInvoiceSetting = await _mediator.Send(new General.KeyValue.Queries.GetSefarooInvoiceChargeQuery());
        var productsCharge = chargesInvoiceSetting.Data.Select(x => x.ProductCode);

        var fetched = response.Data;
        // TableCode, ReserveCode and SaleSystemCode come from the caller. GuestCount and PagerNo
        // use the caller's value unless it is 0: a caller guest count of 0 with 4 on the invoice
        // gives 4. SaleType falls back to the invoice's value through .Value, which throws when
        // both are null. The summary copies the invoice totals without a rounding amount, and
        // SumNetPrice is overwritten at the end.
        var ls = new Models.Order
        {
            SenderModuleData = request.OrderData.SenderModuleData,
            HallCode = request.OrderData.HallCode,
            SaleType = request.OrderData.SaleType ?? (SaleTypes)fetched.SaleType!.Value,
            TableCode = request.OrderData.TableCode,
            GuestCount = request.OrderData.GuestCount != 0 ? request.OrderData.GuestCount : fetched.GuestCount,
            PagerNo = (request.OrderData.PagerNo != 0) ? request.OrderData.PagerNo : fetched.PagerNo,
            CustomerCode = fetched.CorrespondentCode,
            CustomerName = fetched.CorrespondentTitle,
            FactorCode = request.OrderData.FactorCode,
            ReserveCode = request.OrderData.ReserveCode,
            SaleSystemCode = request.OrderData.SaleSystemCode,
            Editable = request.OrderData.Editable,
            ActionButtons = request.OrderData.ActionButtons,
            IssuerUserName = fetched.IssuerUserName,
            Description = fetched.Summary,
            ZoneCode = fetched.ZoneCode,
            ZoneName = fetched.ZoneName,
            ShippingCost = fetched.ShippingCost,
            BasketHeightSize = request.OrderData.BasketHeightSize,
            BasketInnerHeightSize = request.OrderData.BasketInnerHeightSize,
            Summaries = new Models.Summary
            {
                SumValueAdded = fetched.SumValueAdded,
                SumDiscount = fetched.SumDiscount,
                SumNetPrice = fetched.SumNetPrice,
                SumPrice = fetched.SumPrice
            }
        };

        // Table status is filled only when requested and a table is set. A null hall passes the
        // hall check below, and only hall 0 skips the lookup.
        if (request.OrderData.TableInfo.AutoFillTableStatus && request.OrderData.TableCode != 0)
        {
            int? hallCode = (request.OrderData.HallCode == null) ? null : (int?)request.OrderData.HallCode;
            if (hallCode != 0)
            {
                ls.TableInfo = request.OrderData.TableInfo;

                // Lists the hall's served orders that are neither canceled nor reserved, to
                // collect the invoices already open on this table.
                var statusSale = await _mediator.Send(new GetAllHallOrderingQuery
                {
                    HallCode = request.OrderData.HallCode,
                    IsServing = true,
                    IsCanceled = false,
                    IsReserve = false
                }, cancellationToken);

                // Every serial found on the same table is converted to long and appended to
                // FactorCodes.
                if (statusSale.Data.Result.Any(x => (int?)x.TableCode == request.OrderData.TableCode))
                {
                    ls.TableInfo.FactorCodes.AddRange(statusSale.Data.Result
                        .Where(x => (int?)x.TableCode == request.OrderData.TableCode)
                        .Select(x => x.InvoiceSerial.ToLong())
                        .ToList());
                }
            }
        }

        // Row numbers step by 10000 per line, as in the factor builder: 10000, 20000, 30000.
        long rowNo = 0;
        foreach (var item in fetched.Items)
        {
            // A line is primary unless its product code is a charge product.
            var isPrimary = !productsCharge.Any(x => x == item.ProductCode);
            rowNo += 10000;
            var orderDetail = new OrderDetail
            {
                Code = item.Code,
                RowNo = rowNo,
                ProductName = item.ProductName,
                ProductCode = item.ProductCode,
                SumPrice = item.SumPrice,
                NetPrice = item.NetPrice,
                Discount = item.Discount,
                Qty = item.Qty,
                Description = item.Summary,
                Summary = item.Summary,
                Tax = item.Tax,
                Toll = item.Toll,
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

        // The return value is ignored, so only changes the request makes to ls, such as its
        // ChargeInvoices, reach the total below.
        await _mediator.Send(new GetCalculateInvoiceChargesQuery { OrderData = ls });
        // Net is SumPrice minus SumDiscount plus SumValueAdded plus every charge price, and a
        // negative result is clamped to 0. For example, 200,000 - 20,000 + 18,000 + 10,000 gives
        // 208,000.
        var netPrice = ls.Summaries.SumPrice - ls.Summaries.SumDiscount + ls.Summaries.SumValueAdded + ls.Summaries.ChargeInvoices.Sum(x => x.Price);
        ls.Summaries.SumNetPrice = (netPrice < 0) ? 0 : netPrice;

        return new BaseCommandResponse<Models.Order> { Data = ls };
    }
}
