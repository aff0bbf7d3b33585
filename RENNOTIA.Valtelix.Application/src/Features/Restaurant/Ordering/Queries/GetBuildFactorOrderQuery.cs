/*
 * Rebuilds a full Order for display from a stored invoice. It looks the invoice up by serial and
 * fiscal year, then merges the caller's screen state with the invoice's header, totals and items,
 * and can also fill in the other serving orders on the same table. Charge settings are loaded
 * first and used twice: once to flag charge products as non-primary rows, and once to list them as
 * charge lines in the summary. All lookups go through the injected IMediator, and the handler
 * keeps no state between calls.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums;
using Utils;
using RENNOTIA.Valtelix.Application.Models.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetBuildFactorOrderQuery : IRequest<BaseCommandResponse<Order>>
{
    /// <summary>
    /// Carries the caller's screen state along with the FactorCode and FiscalYear used to find the
    /// stored invoice; it is returned unchanged when no invoice is found.
    /// </summary>
    public Order OrderData { get; set; }
    
}

internal sealed class GetBuildFactorOrderQueryHandler : IRequestHandler<GetBuildFactorOrderQuery, BaseCommandResponse<Order>>
{
    private readonly IMediator _mediator;


    public GetBuildFactorOrderQueryHandler(IMediator _mediator)
    {
        this._mediator = _mediator;
    }
    
    public async Task<BaseCommandResponse<Order>> Handle(GetBuildFactorOrderQuery request, CancellationToken cancellationToken)
    {
        // FactorCode is sent as the invoice serial, and FiscalYear is narrowed with ToShort for
        // the lookup.
        var response = await _mediator.Send(new GetOrderingInvoiceQuery
        {
            Serial = request.OrderData.FactorCode,
            FiscalYear = request.OrderData.FiscalYear.ToShort()
        }, cancellationToken);

        // فاکتورهای مشمول خدمات
        BaseCommandResponse<List<InvoiceChargeSettingDto>> chargesInvoiceSetting = await _mediator.Send(new GetSefarooInvoiceChargeQuery(), cancellationToken);
        // Product codes of the configured charges; items with these codes are marked non-primary
        // below and are also listed as charge lines in the summary.
        var productsCharge = chargesInvoiceSetting.Data.Select(x => x.ProductCode).ToList();
        
        // A missing invoice is not treated as an error: the caller's order is returned as given.
        if (response?.Data == null)
        {
            return new BaseCommandResponse<Order>
            {
                Data = request.OrderData
            };
        }

        OrderingInvoiceDto fetched = response.Data;

        // Hall, factor code, editing flags, action buttons, basket sizes and module data come from
        // the request, and the rest comes from the invoice. SaleType from the request wins, and
        // the stored value is cast only when the request has none. SumNetPrice has the rounding
        // taken out: 105000 with a RoundAmount of 5000 gives 100000, and RoundAmount is kept on
        // its own.
        Order orderInfo = new Order
        {
            SenderModuleData = request.OrderData.SenderModuleData,
            HallCode = request.OrderData.HallCode,
            Number = fetched.ReferenceCode,
            SaleType = request.OrderData.SaleType ?? (fetched.SaleType.HasValue ? (SaleTypes)fetched.SaleType : null),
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
            Summaries = new Summary
            {
                SumValueAdded = fetched.SumValueAdded,
                SumDiscount = fetched.SumDiscount,
                SumNetPrice = fetched.SumNetPrice - fetched.RoundAmount,
                SumPrice = fetched.SumPrice,
                RoundAmount = fetched.RoundAmount
            },

            TakeawayType = fetched.TakeAwayType,
            CashDeskPrintCount =  fetched.CashDeskPrintCount,
            StorePrintCount = fetched.StorePrintCount
        };


        // Table details are filled only when auto-fill is on, a table is set and a hall is set;
        // otherwise orderInfo.TableInfo is not assigned here.
        if (request.OrderData.TableInfo.AutoFillTableStatus && request.OrderData.TableCode != 0)
        {
            
            // دریافت لیست فاکتور های داخل یک میز
            if (request.OrderData.HallCode != 0)
            {
                orderInfo.TableInfo = request.OrderData.TableInfo;
                // Lists the hall's orders that are serving, not canceled and not reserved.
                var resHallOrdering = await _mediator.Send(new GetAllHallOrderingQuery
                {
                    HallCode = request.OrderData.HallCode,
                    IsServing = true,
                    IsCanceled = false,
                    IsReserve = false,
                }, cancellationToken);
                
                if (resHallOrdering.Data.Result.Any(x => x.TableCode == request.OrderData.TableCode))
                {
                    // The serials of the matching orders on this table are converted with ToLong
                    // and appended, so entries already in the list remain.
                    orderInfo.TableInfo.FactorCodes.AddRange(
                        resHallOrdering.Data.Result.Where(x => x.TableCode == request.OrderData.TableCode).Select(x => x.InvoiceSerial.ToLong())
                            .ToList());

                    // The matching order rows go to FactorDetails in the same order as their
                    // serials.
                    orderInfo.TableInfo.FactorDetails.AddRange(resHallOrdering.Data.Result.Where(x => x.TableCode == request.OrderData.TableCode));
                }

                // The table name comes from the stored invoice, and only when a hall is set.
                orderInfo.TableInfo.TableName = fetched.TableName;
            }
        }
      
        // RowNo grows by 10000 before each item is used, so three items get 10000, 20000 and
        // 30000.
        long primaryKey = 0;
        foreach (var item in fetched.Items)
        {
            // An item counts as primary unless its product code is one of the charge products.
            var hasPrimary = !productsCharge.Any(x => x == item.ProductCode);
            primaryKey += 10000;
            OrderDetail orderDetail = new OrderDetail
            {
                Code = item.Code,
                RowNo = primaryKey,
                ProductName = item.ProductName,
                ProductCode = item.ProductCode,
                SumPrice = item.SumPrice,
                Discount = item.Discount,
                NetPrice = item.NetPrice,
                Qty = item.Qty,
                StoreCode = item.StoreCode > 0 ? item.StoreCode : null,
                StoreName = item.StoreName,
                Description = item.Summary,
                Summary = item.Summary,
                Tax = item.Tax,
                Toll = item.Toll,
                TotalTaxInLine = item.Tax,
                TotalTollInLine = item.Toll,
                IsPrimary = hasPrimary,
                HasAutoOpenModifier = item.HasAutoOpenModifier,
                Units = item.Units
            };
            // Only the name, price and code of each modifier are copied.
            foreach (var modifier in item.Modifiers)
            {
                orderDetail.Modifiers.Add(new Modifier
                {
                    Name = modifier.Name,
                    Price = modifier.Price,
                    Code = modifier.Code
                });
            }

            orderInfo.OrderDetails.Add(orderDetail);
        }

        // A second pass over the same items turns the charge products, already added above as
        // non-primary details, into charge lines priced at the item's SumPrice.
        foreach (var item in fetched.Items.Where(item => productsCharge.Contains(item.ProductCode)))
        {
            // When several settings share a product code, the first one supplies NameInFactor.
            var chargeSetting = chargesInvoiceSetting.Data.FirstOrDefault(x => x.ProductCode == item.ProductCode);
            if (chargeSetting != null)
            {
                orderInfo.Summaries.ChargeInvoices.Add(new ChargeInvoice
                {
                    NameInFactor = chargeSetting.NameInFactor,
                    ProductCode = item.ProductCode,
                    Price = item.SumPrice
                });
            }
        }



        orderInfo.OnlyShowOrderList = request.OrderData.OnlyShowOrderList;
        orderInfo.RegDateLocal = fetched.DateLocal;
        // FiscalYear is taken from the stored invoice and replaces the value the caller sent.
        orderInfo.FiscalYear = fetched.FiscalYear;
        return new BaseCommandResponse<Order>
        {
            Data = orderInfo
        };
    }

}
