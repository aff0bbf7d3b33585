/*
 * Builds an Order from a reserved shop invoice, merging the caller's order data with the invoice's
 * header, line items and modifiers. The steps run in a fixed order: look up the invoice by reserve
 * code, load the invoice-charge product codes, build the header, optionally attach other open
 * orders at the same table, add the detail lines, then send the order for charge calculation and
 * recompute its net total. The same order instance is handed to the charge query and read back
 * afterwards, so that query must finish before the net total is computed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

using DTOs.Restaurant.Ordering;
using DTOs.Sale.ShopInvoice;
using General.KeyValue.Queries;
using Sale.ShopInvoice.Queries;
using Models;
using Responses;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Models.Enums;

internal sealed class GetBuildReserveOrderQueryHandler : IRequestHandler<GetBuildReserveOrderQuery, BaseCommandResponse<Order>>
{
 private IMediator _mediator;

 public GetBuildReserveOrderQueryHandler(IMediator mediator)
 {
 _mediator = mediator;
 }

 public async Task<BaseCommandResponse<Order>> Handle(GetBuildReserveOrderQuery request,
 CancellationToken cancellationToken)
 {
 // The reserve code is sent as the invoice serial. A null response and a response with null Data
 // both take the early return.
 var response =
 await _mediator.Send(new GetReserveShopInvoceQuery {
 Serial = request.OrderData.ReserveCode
 });
 // No reserved invoice for this code, so the caller's order data is returned unchanged.
 if (response?.Data is null)
 {
 return new BaseCommandResponse<Order> {
 Data = request.OrderData
 };
 }

 // These product codes only decide whether each line item is primary.
 var serviceCharge =
 await _mediator.Send(new GetSefarooInvoiceChargeQuery());
 // Deferred query: it is re-evaluated for every line item at the IsPrimary check.
 var productsCharge = (from x in serviceCharge.Data select x.ProductCode);
 var fetched = response.Data;
 // Request values win where they are set. SaleType falls back to the invoice only when the
 // request's is null, cast to SaleTypes. GuestCount and PagerNo treat zero as unset: a request
 // guest count of 0 with an invoice count of 4 gives 4. Customer, issuer, zone, shipping and
 // summaries always come from the invoice.
 var order = new Order {
 SenderModuleData = request.OrderData.SenderModuleData,
 //----------------
 HallCode = request.OrderData.HallCode,
 SaleType = request.OrderData.SaleType ?? (SaleTypes)fetched.SaleType!.Value,
 TableCode = request.OrderData.TableCode,
 //----------------
 GuestCount = request.OrderData.GuestCount != 0 ? request.OrderData.GuestCount : fetched.GuestCount,
 PagerNo = request.OrderData.PagerNo != 0 ? request.OrderData.PagerNo : fetched.PagerNo,
 //----------------


 //----------------
 CustomerCode = fetched.CorrespondentCode,
 CustomerName = fetched.CorrespondentTitle,
 //----------------

 //----------------
 FactorCode = request.OrderData.FactorCode,
 ReserveCode = request.OrderData.ReserveCode,
 SaleSystemCode = request.OrderData.SaleSystemCode,
 //----------------

 //----------------
 Editable = request.OrderData.Editable,
 ActionButtons = request.OrderData.ActionButtons,
 //----------------

 //----------------
 IssuerUserName = fetched.IssuerUserName,
 Description = fetched.Summary,
 //----------------

 ZoneCode = fetched.ZoneCode,
 ZoneName = fetched.ZoneName,
 ShippingCost = fetched.ShippingCost,
 //----------------
 BasketHeightSize = request.OrderData.BasketHeightSize,
 BasketInnerHeightSize = request.OrderData.BasketInnerHeightSize,
 //----------------


 //----------------
 Summaries = new Summary {
 SumValueAdded = fetched.SumValueAdded,
 SumDiscount = fetched.SumDiscount,
 SumNetPrice = fetched.SumNetPrice,
 SumPrice = fetched.SumPrice
 }
 //----------------
 };
 // Other open orders are attached only when auto-fill is on and both table and hall codes are
 // non-zero.
 if (request.OrderData.TableInfo.AutoFillTableStatus && request.OrderData.TableCode != 0 && request.OrderData.HallCode != 0)
 {
 // The request's TableInfo is shared, not copied, so the AddRange calls below also grow the lists
 // seen through the request.
 order.TableInfo = request.OrderData.TableInfo;
 // Only orders in this hall that are serving, not canceled and not reserves are returned.
 var result = await _mediator.Send(new GetAllHallOrderingQuery {
 HallCode = request.OrderData.HallCode,
 IsServing = true,
 IsCanceled = false,
 IsReserve = false
 }, cancellationToken);

 if (result.Data.Result.Any(x => x.TableCode == request.OrderData.TableCode))
 {
 // Both lists are filled from the same filter over the same results, so their entries line up in
 // order.
 order.TableInfo.FactorCodes.AddRange((from x in result.Data.Result
 where x.TableCode == request.OrderData.TableCode
 select x.InvoiceSerial.ToLong(0)).ToList());
 order.TableInfo.FactorDetails.AddRange(result.Data.Result.Where(x => x.TableCode == request.OrderData.TableCode));
 }
 }

 var rowNo = 0L;
 foreach (var item in fetched.Items)
 {
 // Products listed as invoice charges are flagged as non-primary lines.
 var isPrimary = !productsCharge.Any(x => x == item.ProductCode);
 // Row numbers step by 10000: 10000, 20000, 30000 for three items.
 rowNo += 10000;

 // Description and Summary both take the item's Summary.
 var orderDetail = new OrderDetail {
 //----------------
 Code = item.Code,
 RowNo = rowNo,
 //----------------

 //----------------
 ProductName = item.ProductName,
 ProductCode = item.ProductCode,
 //----------------

 //----------------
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
 //----------------
 };
 // اگر StoreCode صفر یا کمتر بود، null بذارین
 orderDetail.StoreCode = item.StoreCode > 0 ? item.StoreCode : null; orderDetail.StoreName = item.StoreName;
 // Each modifier is rebuilt with only its name, price and code.
 foreach (var detail in item.Modifiers)
 {
 orderDetail.Modifiers.Add(new Modifier {
 Name = detail.Name,
 Price = detail.Price,
 Code = detail.Code
 });
 }

 order.OrderDetails.Add(orderDetail);
 }

 // Must run before the net total, which sums Summaries.ChargeInvoices of this same order.
 await _mediator.Send(new GetCalculateInvoiceChargesQuery {
 OrderData = order,
 });


 // Example: price 100, discount 120, value added 5, charges 10 gives -5, stored as 0.
 var calculatedSumNetPrice = order.Summaries.SumPrice - order.Summaries.SumDiscount + order.Summaries.SumValueAdded + order.Summaries.ChargeInvoices.Sum(x => x.Price);
 // A negative total is stored as 0, so SumNetPrice never goes below zero.
 order.Summaries.SumNetPrice = calculatedSumNetPrice < 0 ? 0 : calculatedSumNetPrice;

 // Only Data is set on the response.
 return new BaseCommandResponse<Order> {
 Data = order
 };
 }
}
