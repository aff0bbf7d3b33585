/*
 * Builds a priced basket order from the order data in the request. It copies header fields into a
 * fresh Order and can attach the open invoices already serving the same table. It then resolves
 * modifier details and a price list, turns each primary basket product into an OrderDetail with
 * tax, toll and discount, and rebalances line discounts against the basket's own discount total.
 * The price list source depends on whether the order is tied to a reservation, an existing sale
 * invoice, or neither. Afterwards invoice charges become extra rows, totals are summed and
 * rounded, and row numbers are rewritten so rows of one product sit together. Every step mutates
 * the same basketOrder, so the call order in Handle matters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Handles GetBuildBasketOrderQuery. The private helpers return nothing of their own and work by
/// mutating the basketOrder created in Handle.
/// </summary>
internal sealed class GetBuildBasketOrderQueryHandler : IRequestHandler<GetBuildBasketOrderQuery, BaseCommandResponse<Order>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly IPriceCalculatorService _calculator;
    private readonly ISimilarityChecker _similarity;
    private readonly IModifierService _modifierService;
    public GetBuildBasketOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator _mediator, IPriceCalculatorService _calculator, ISimilarityChecker similarity, IModifierService modifierService)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._mediator = _mediator;
        this._calculator = _calculator;
        this._similarity = similarity;
        this._modifierService = modifierService;
    }
    public async Task<BaseCommandResponse<Order>> Handle(GetBuildBasketOrderQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is obtained per request and used here only for the document type lookup.
        var UnitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The top Sale document type's Code is passed later to the price list and invoice charge
        // queries.
        var documentType = await UnitOfWork.DocumentTypeRepository.GetTopByParentAsync(Enums.WareHouse.DocumentTypeParent.Sale);
        // TableInfo is copied by reference, so the FactorCodes and FactorDetails lists filled
        // below are the same lists the request's TableInfo holds.
        var basketOrder = InitBasketOrder(request.OrderData);
        // A table or hall code of zero means no table is selected, so auto-fill needs both codes
        // to be non-zero.
        if (request.OrderData.TableInfo.AutoFillTableStatus && request.OrderData.TableCode != 0 && request.OrderData.HallCode != 0)
        {
            // Asks for the hall's orders that are being served and are neither canceled nor
            // reserved.
            var resultHall = await _mediator.Send(new GetAllHallOrderingQuery
            {
                HallCode = request.OrderData.HallCode,
                IsServing = true,
                IsCanceled = false,
                IsReserve = false
            }, cancellationToken);
            if (resultHall.Data.Result.Any(x => x.TableCode == request.OrderData.TableCode))
            {
                // Every open order on the same table adds its InvoiceSerial, converted with
                // ToLong, to FactorCodes and its full row to FactorDetails; nothing is
                // de-duplicated.
                basketOrder.TableInfo.FactorCodes.AddRange(resultHall.Data.Result
                    .Where(x => x.TableCode == request.OrderData.TableCode)
                    .Select(x => x.InvoiceSerial.ToLong())
                    .ToList());
                basketOrder.TableInfo.FactorDetails.AddRange(resultHall.Data.Result.Where(x => x.TableCode == request.OrderData.TableCode));
            }
        }

        // Modifier details come from the basket as it arrived, before ApplyModifier runs on it.
        var modifiers = await GetModifiersAsync(request.OrderData);
        if (request.OrderData.IsChangeModifier)
        {
            _modifierService.ApplyModifier(request.OrderData.BasketData);
        }
        // Which price list is built depends on ReserveCode and FactorCode, as decided in
        // GetPriceListAsync.
        var priceList = await GetPriceListAsync(request.OrderData, documentType.Code);
        BuildOrderDetailsFromBasket(request.OrderData, priceList.Data, basketOrder, modifiers);

        // The basket products are copied again below only when at least one is primary, and then
        // all products are copied, primary or not.
        basketOrder.BasketData.Products.Clear();

        if (request.OrderData.BasketData.Products.Any(x => x.IsPrimary))
        {
            basketOrder.BasketData.Products.AddRange(request.OrderData.BasketData.Products);
        }
        if (basketOrder.BasketData.Products.Any())
        {
            // The query's response is not read; any effect reaches the order only through the
            // basketOrder passed in, and the step is skipped for an empty basket.
            await CalculateInvoiceChargesAsync(basketOrder, documentType.Code);
        }

        await FinalizeOrderSummariesAsync(basketOrder);
        // Runs after totals are final, because it only moves rows and renumbers them.
        ReorderIfNeeded(request.OrderData, basketOrder);

        return new BaseCommandResponse<Order> { Data = basketOrder };
    }
    /// <summary>
    /// Only the listed header fields are copied; basket contents, order details and summaries start
    /// at Order's own defaults.
    /// </summary>
    private Order InitBasketOrder(Order orderData)
    {
        return new Order
        {
            SenderModuleData = orderData.SenderModuleData,
            FactorCode = orderData.FactorCode,
            ReserveCode = orderData.ReserveCode,
            Editable = orderData.Editable,
            Description = orderData.Description,
            TableCode = orderData.TableCode,
            PagerNo = orderData.PagerNo,
            SaleType = orderData.SaleType,
            GuestCount = orderData.GuestCount,
            ActionButtons = orderData.ActionButtons,
            ZoneCode = orderData.ZoneCode,
            ZoneName = orderData.ZoneName,
            ShippingCost = orderData.ShippingCost,
            BasketHeightSize = orderData.BasketHeightSize,
            TableInfo = orderData.TableInfo,
            BasketInnerHeightSize = orderData.BasketInnerHeightSize,
            RemoveServiceCost = orderData.RemoveServiceCost
        };
    }
    /// <summary>
    /// Gathers modifier codes from two places and fetches their details in one query. Direct codes
    /// come from primary products' ModifierCode. Composed codes come from any product whose
    /// NewModifier.NewModifierCode is not blank.
    /// </summary>
    private async Task<BaseCommandResponse<IEnumerable<DTOs.WareHouse.Modifier.ModifierDetailDto>>> GetModifiersAsync(Order orderData)
    {
        // استخراج ModifierCodeهای مستقیم و ترکیبی
        var directModifierCodes = orderData.BasketData.Products
            .Where(x => x.IsPrimary)
            .SelectMany(p => p.ModifierCode ?? Enumerable.Empty<short>());

        // The composed code text is treated as a comma-separated list by wrapping it in brackets
        // and deserializing it as JSON, so "3,7" becomes [3,7]. Text that is not valid JSON makes
        // JsonSerializer throw.
        var composedModifierCodes = orderData.BasketData.Products
            .Where(x => !string.IsNullOrWhiteSpace(x.NewModifier.NewModifierCode))
            .SelectMany(x => JsonSerializer.Deserialize<short[]>("[" + x.NewModifier.NewModifierCode + "]") ?? Array.Empty<short>());

        // اتصال و حذف تکراری‌ها
        var allModifierCodes = directModifierCodes
            .Concat(composedModifierCodes)
            .Distinct()
            .ToList();

        // With no codes no query is sent, and a response without Data is returned;
        // BuildOrderDetailsFromBasket reads Data through a null-conditional operator.
        if (!allModifierCodes.Any())
        {
            return new BaseCommandResponse<IEnumerable<DTOs.WareHouse.Modifier.ModifierDetailDto>>();
        }

        return await _mediator.Send(new GetDetailModifierQuery
        {
            Codes = allModifierCodes
        });
    }

    /// <summary>
    /// Returns the price entries that BuildOrderDetailsFromBasket matches against basket lines.
    /// ReserveCode is checked before FactorCode, so a reservation wins when both are set. In both
    /// linked cases, products already in the stored order are priced from their stored lines, and
    /// only the remaining basket products are read from the menu.
    /// </summary>
    private async Task<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>> GetPriceListAsync(Order orderData, long? documentTypeCode)
    {
        // Starts with empty Data so the Concat below still works when no menu lookup is sent.
        var priceList = new BaseCommandResponse<IEnumerable<MenuProductPriceDto>>
        {
            Data = []
        };

        if (orderData.ReserveCode != 0)
        {
            List<MenuProductPriceDto> menuProduct = [];

            // Loads the order already stored for the reservation; only its primary lines whose
            // product is also a primary basket product are used.
            var result = await BuildReserveOrderAsync(new GetBuildOrderQuery
            {
                OrderData = orderData
            });

            // گرفتن مشخصاتی که در سبد محصول هست
            var basketProduct = orderData.BasketData.Products
                .Where(x => x.IsPrimary)
                .Select(x => x.ProductCode)
                .ToList();
            // گرفتن محصولات موجود در سفارش
            var reserveProduct = result.Data.OrderDetails
                .Where(x => x.IsPrimary)
                .Where(x => basketProduct.Contains(x.ProductCode))
                .ToList();

            // differentProductCodes is lazy and holds basket products missing from the stored
            // order; repeated codes are removed later by Distinct.
            var existProductCodes = reserveProduct.Select(x => x.ProductCode).ToList();
            var differentProductCodes = basketProduct.Where(x => !existProductCodes.Contains(x));
            // Each stored line is repriced through CalPriceInfo from its stored sum, modifier
            // total, quantity, discount, tax, toll and modifier codes.
            foreach (var item in reserveProduct)
            {
                var priceCalc = _calculator.CalPriceInfo
                    (
                        item.SumPrice,
                        item.Modifiers.Sum(x => x.Price),
                        item.Qty,
                        item.Discount,
                        item.Tax,
                        item.Toll,
                        item.ProductCode.ToString(),
                        item.Modifiers.Select(x => x.Code).ToList()
                    );

                // Tax and toll percents are replaced by the current value-added settings for this
                // document type and product. The first entry is used, and 0 is used when it has no
                // value.
                var priceValueAdded = await _mediator.Send(new GetValueAddedByProductCodeQuery
                {
                    DocumentTypeCode = documentTypeCode,
                    FactorDate = DateTime.Now,
                    ProductCode = item.ProductCode
                });
                if (priceValueAdded.Data is not null)
                {
                    decimal? tax = priceValueAdded.Data.FirstOrDefault()?.Tax;
                    decimal? toll = priceValueAdded.Data.FirstOrDefault()?.Toll;
                    priceCalc.TaxPercent = tax ?? 0;
                    priceCalc.TollPercent = toll ?? 0;
                }
                // On the reservation path the discount stays an absolute amount, and ValueAdded is
                // the sum of the tax and toll percents.
                menuProduct.Add(new MenuProductPriceDto
                {
                    Discount = priceCalc.Discount,
                    DiscountIsPercent = false,
                    Tax = priceCalc.TaxPercent,
                    Toll = priceCalc.TollPercent,
                    Price = priceCalc.Price,
                    ValueAdded = priceCalc.TollPercent + priceCalc.TaxPercent,
                    Code = item.ProductCode,
                    Name = item.ProductName,
                    ProductKey = item.ProductKey,
                    HasAutoOpenModifier = item.HasAutoOpenModifier
                });
            }
            // Menu entries fetched on this path keep the ProductKey the query gives them. The
            // factor and plain paths set it to "{Code}_".
            if (differentProductCodes.Any())
            {
                priceList = await _mediator.Send(new GetProductInMenuQuery
                {
                    MenuCode = orderData.MenuCode,
                    ProductCodes = differentProductCodes.Distinct().Cast<long?>().ToList()
                });
            }
            // The combined list puts menu entries first and stored-order entries after them.
            priceList.Data = [.. priceList.Data.Concat(menuProduct)];
        }
        else if (orderData.FactorCode != 0)
        {
            List<MenuProductPriceDto> menuProduct = [];
            // Loads the order already stored for the invoice; it is filtered the same way as on
            // the reservation path.
            var result = await BuildFactorOrderAsync(new GetBuildOrderQuery
            {
                OrderData = orderData
            });

            // گرفتن مشخصاتی که در سبد محصول هست
            var basketProduct = orderData.BasketData.Products
                .Where(x => x.IsPrimary)
                .Select(x => x.ProductCode)
                .ToList();
            // گرفتن محصولات موجود در سفارش
            var factorProduct = result.Data.OrderDetails
                .Where(x => x.IsPrimary)
                .Where(x => basketProduct.Contains(x.ProductCode))
                .ToList();

            var existProductCodes = factorProduct.Select(x => x.ProductCode).ToList();
            var differentProductCodes = basketProduct.Where(x => !existProductCodes.Contains(x));
            // The factor path differs from the reservation path in how it reports discount, tax,
            // toll, ValueAdded, ProductKey and Units.
            foreach (var item in factorProduct)
            {
                var priceCalc = _calculator.CalPriceInfo
                                        (
                                            item.SumPrice,
                                            item.Modifiers.Sum(x => x.Price),
                                            item.Qty,
                                            item.Discount,
                                            item.Tax,
                                            item.Toll,
                                            item.ProductCode.ToString(),
                                            item.Modifiers.Select(x => x.Code).ToList()
                                        );

                var priceValueAdded = await _mediator.Send(new GetValueAddedByProductCodeQuery
                {
                    DocumentTypeCode = documentTypeCode,
                    FactorDate = DateTime.Now,
                    ProductCode = item.ProductCode
                });
                // Turns the repriced discount into a rounded percent of the price. For example, a
                // discount of 15 on a price of 200 gives 7.5, which Math.Round makes 8. A zero
                // price gives 0, so nothing is divided by zero.
                var discountPercent = priceCalc.Price == 0 ? 0 : Math.Round((priceCalc.Discount / priceCalc.Price) * 100);
                if (priceValueAdded.Data is not null)
                {
                    decimal? tax = priceValueAdded.Data.FirstOrDefault()?.Tax;
                    decimal? toll = priceValueAdded.Data.FirstOrDefault()?.Toll;
                    priceCalc.TaxPercent = tax ?? 0;
                    priceCalc.TollPercent = toll ?? 0;
                }
                // Tax and Toll stay zero when the stored line had none, and otherwise take the
                // current percents. ValueAdded is the stored line's Tax plus Toll amounts, and
                // ProductKey comes from CalPriceInfo.
                menuProduct.Add(new MenuProductPriceDto
                {
                    Discount = discountPercent,
                    DiscountIsPercent = true,
                    Tax = item.Tax == 0 ? 0 : priceCalc.TaxPercent,
                    Toll = item.Toll == 0 ? 0 : priceCalc.TollPercent,
                    Price = priceCalc.Price,
                    ValueAdded = item.Tax + item.Toll,
                    Code = item.ProductCode,
                    Name = item.ProductName,
                    ProductKey = priceCalc.ProductKey,
                    HasAutoOpenModifier = item.HasAutoOpenModifier,
                    Units = item.Units
                });
            }
            if (differentProductCodes.Any())
            {
                priceList = await _mediator.Send(new GetProductInMenuQuery
                {
                    MenuCode = orderData.MenuCode,
                    ProductCodes = differentProductCodes.Distinct().Cast<long?>().ToList()
                });
                foreach (var item in priceList.Data)
                {
                    // Products without modifiers get the key "{Code}_". This matches the key built
                    // in BuildOrderDetailsFromBasket: product 12 with no modifiers gives "12_".
                    item.ProductKey = $"{item.Code}_";
                }
            }
            priceList.Data = [.. priceList.Data.Concat(menuProduct)];
        }
        else
        {
            // With no reservation or invoice, every distinct primary basket product is priced from
            // the menu.
            priceList = await _mediator.Send(new GetProductInMenuQuery
            {
                MenuCode = orderData.MenuCode,
                ProductCodes = orderData.BasketData.Products.Where(x => x.IsPrimary)
                    .Select(x => x.ProductCode)
                    .Distinct().Cast<long?>().ToList()
            });
            foreach (var item in priceList.Data)
            {
                item.ProductKey = $"{item.Code}_";
            }
        }
        return priceList;
    }
    /// <summary>
    /// Sends the invoice charge query for the order and document type and discards its response.
    /// </summary>
    private async Task CalculateInvoiceChargesAsync(Order orderData, long? documentTypeCode)
    {
        await _mediator.Send(new GetCalculateInvoiceChargesQuery
        {
            OrderData = orderData,
            DocumentTypeCode = documentTypeCode
        });
    }
    /// <summary>
    /// ساخت جزئیات سفارش از روی سبد خرید
    /// </summary>
    private void BuildOrderDetailsFromBasket(
        Order orderData,
        IEnumerable<MenuProductPriceDto> priceList,
        Order basketOrder,
        BaseCommandResponse<IEnumerable<DTOs.WareHouse.Modifier.ModifierDetailDto>> modifier)
    {
        // New rows numbered from below the smallest non-zero basket Id. With no such Id the start
        // is 100000. Each priced row lowers minRow by 50, and a row with Id 0 takes minRow - 50.
        // For example, with Ids [200, 0] the first row keeps 200 and minRow becomes 150, then the
        // second row gets 100.
        long minRow = orderData.BasketData.Products.Where(x => x.Id != 0).DefaultIfEmpty(new BasketProduct { Id = 100000 }).Min(x => x.Id);
        // Sums only the line discounts that came from percent-style basket discounts, for
        // comparison with the stored line discounts below.
        decimal percentDiscountInLines = 0;
        foreach (var basket in orderData.BasketData.Products.Where(x => x.IsPrimary).ToList())
        {
            // Only codes in the product's own ModifierCode are matched here.
            var modifierBasket = modifier.Data?.Where(x => basket.ModifierCode != null && basket.ModifierCode.Contains(x.Code)) ?? Enumerable.Empty<DTOs.WareHouse.Modifier.ModifierDetailDto>();
            var price = new MenuProductPriceDto();
            // prices is lazy, so Count and each FirstOrDefault enumerate priceList again.
            var prices = priceList.Where(p => p.Code == basket.ProductCode);
            // One entry for the product is used as is, whatever its ProductKey.
            if (prices.Count() == 1)
            {
                price = prices.FirstOrDefault();
            }
            else if (basketOrder.ReserveCode != 0 || basketOrder.FactorCode != 0)
            {
                // On reservation and invoice paths, several entries can share a product code. The
                // key is the code plus sorted modifier codes, so product 12 with modifiers {7,3}
                // becomes "12_3_7". When no key matches exactly, the similarity checker picks the
                // closest key.
                var createdProductKey = basket.ProductCode.ToString() + "_" + string.Join('_', (basket.ModifierCode ?? Enumerable.Empty<short>()).OrderBy(x => x));
                price = prices.FirstOrDefault(x => x.ProductKey == createdProductKey);
                if (price is null)
                {
                    var mostSimilar = _similarity.MostSimilar(createdProductKey, prices.Select(x => x.ProductKey).ToList());
                    price = prices.FirstOrDefault(x => x.ProductKey == mostSimilar);
                }
            }
            else
            {
                price = prices.FirstOrDefault();
            }

            // A product with no price entry produces no row and does not consume a row number.
            if (price is not null)
            {
                // basePrice is the tax- and toll-adjusted unit price from CalculatePrice plus the
                // total price of the attached modifiers.
                var basketModifier = modifierBasket.Sum(x => x.Price);
                var basePrice = price.Price;
                basePrice = _calculator.CalculatePrice(
                    basePrice,
                    price.Toll,
                    price.Tax,
                    price.TaxInPrice
                ) + basketModifier;

                // Price entries are shared objects inside priceList. The basket's discount is
                // applied only for the calculations below, and the saved values are restored
                // afterwards so a later line of the same product sees the original discount.
                var priceDiscount = price.Discount;
                var priceDiscountIsPercent = price.DiscountIsPercent;
                // A non-zero basket discount is floored. Values up to 100 count as a percent and
                // larger values as an amount: 12.7 becomes 12 percent, and 250 stays an amount of
                // 250.
                if (basket.Discount != 0)
                {
                    price.Discount = Math.Floor(basket.Discount);
                    price.DiscountIsPercent = basket.Discount <= 100;
                }
                else
                {
                    if (basket.Discount == -1)
                        price.DiscountIsPercent = true;
                }

                // Fi is computed from the entry's list price, not basePrice, with the modifier
                // total, effective discount, tax, toll, tax-in-price flag and quantity. CalTax and
                // CalToll are then derived from Fi.
                price.Fi = _calculator.CalculateFi(
                    price.Price,
                    basketModifier,
                    price.Discount,
                    price.DiscountIsPercent,
                    price.Tax,
                    price.Toll,
                    price.TaxInPrice,
                    basket.Qty
                );

                price.CalTax = _calculator.CalculateTax(
                    price.Fi,
                    price.Tax
                );
                price.CalToll = _calculator.CalculateToll(price.Fi, price.Toll, price.Tax, false);
                // The quantity is passed only for a positive fixed-amount discount, so only such
                // discounts scale with the number of units.
                price.CalDiscount = _calculator.CalculateDiscount(
                    price.Price,
                    basketModifier,
                    price.Discount,
                    price.DiscountIsPercent,
                    price.TaxInPrice,
                    price.Toll,
                    price.Tax,
                    price.Discount > 0 && !price.DiscountIsPercent ? basket.Qty : 1m
                );

                price.Discount = priceDiscount;
                price.DiscountIsPercent = priceDiscountIsPercent;
                // Writes the entry's Units back onto the request's basket product.
                basket.Units = price.Units;



                // A discount up to 100 is a percent of the floored gross amount, and a larger one
                // is a fixed amount. For example, basePrice 1250.5, Qty 2 and discount 10 give
                // floor(2501) × 10 / 100 = 250.1.
                var lineDiscount = basket.Discount <= 100 ? Math.Floor(basePrice * basket.Qty) * basket.Discount / 100 : basket.Discount;
                // Tax, Toll and ValueAdded multiply CalTax and CalToll by Qty and floor the
                // result. NetPrice adds CalTax and CalToll to Fi without multiplying them.
                var newRow = new OrderDetail
                {
                    Code = basket.Code,
                    Price = basePrice,
                    ProductCode = price.Code,
                    Description = basket.Description,
                    Discount = lineDiscount,
                    NetPrice = price.Fi
                        + price.CalTax
                        + price.CalToll,
                    Qty = basket.Qty,
                    ProductName = price.Name,
                    TotalDiscountInLine = lineDiscount,
                    TotalTaxInLine = _calculator.CalculateLineTax(basePrice * basket.Qty, lineDiscount, price.Tax),
                    TotalTollInLine = _calculator.CalculateLineToll(basePrice * basket.Qty, lineDiscount, price.Toll),
                    SumPrice = Math.Floor(basePrice * basket.Qty),
                    ValueAdded = Math.Floor((price.CalTax + price.CalToll) * basket.Qty),
                    Summary = basket.Description,
                    Islast = basket.IsLast,
                    RowNo = basket.Id == 0 ? minRow - 50 : basket.Id,
                    Tax = Math.Floor(price.CalTax * basket.Qty),
                    Toll = Math.Floor(price.CalToll * basket.Qty),
                    HasAutoOpenModifier = price.HasAutoOpenModifier,
                    BasketSource = basket.BasketSource,
                    Units = price.Units,
                    StoreCode = basket.StoreCode,
                    StoreName = basket.StoreName,
                };
                minRow -= 50;
                if (basket.Discount <= 100)
                    percentDiscountInLines += newRow.Discount;
                // Each modifier is shown as "HeaderName:Name" with its own price.
                foreach (var item in modifierBasket)
                {
                    newRow.Modifiers.Add(new Models.Modifier
                    {
                        Code = item.Code,
                        Name = item.HeaderName + ":" + item.Name,
                        Price = item.Price
                    });
                }
                basketOrder.OrderDetails.Add(newRow);
            }
        }
        // Any exception while summing leaves a total at 0, and a zero total skips the rebalancing
        // below.
        decimal discountOrderDetail = 0;
        decimal discountOrder = 0;
        try
        {
            discountOrderDetail = basketOrder.OrderDetails.Sum(x => x.Discount);
        }
        catch { }
        try
        {
            // The basket total counts fixed-amount discounts of all basket products, primary or
            // not and priced or not, and adds the percent-style line discounts; only rows actually
            // created feed discountOrderDetail.
            discountOrder = orderData.BasketData.Products.Sum(x => x.Discount > 100 ? x.Discount : 0) + percentDiscountInLines;
        }
        catch { }
        // When both totals are non-zero and differ, the whole gap goes to the first primary row
        // that keeps SumPrice minus Discount positive afterwards. If no row qualifies, nothing
        // changes. For example, with 300 on the rows and 350 in the basket, 50 is added to one
        // row.
        if (discountOrderDetail != 0 && discountOrder != 0 && discountOrderDetail != discountOrder)
        {
            var items = basketOrder.OrderDetails.Where(x => x.IsPrimary).ToList();
            if (discountOrder - discountOrderDetail > 0)
            {
                var index = 0;
                while (index < items.Count())
                {
                    var item = items[index];
                    if (item is not null
                        && item.SumPrice - item.Discount + (discountOrder - discountOrderDetail) > 0)
                    {
                        // Only Discount changes here; TotalDiscountInLine, which the summary
                        // totals read, keeps its earlier value. Setting index past Count ends the
                        // loop.
                        item.Discount = item.Discount + discountOrder - discountOrderDetail;
                        index = items.Count() + 1;
                    }
                    index++;
                }
            }
            else if (discountOrder - discountOrderDetail < 0)
            {
                var index = 0;
                while (index < items.Count())
                {
                    var item = items[index];
                    if (item is not null &&
                        item.SumPrice - item.Discount - (discountOrderDetail - discountOrder) > 0)
                    {
                        // Same rule in the other direction: the surplus is removed from the first
                        // row that stays positive.
                        item.Discount = item.Discount - (discountOrderDetail - discountOrder);
                        index = items.Count() + 1;
                    }
                    index++;
                }
            }
        }
        // The tip is taken straight from the basket data.
        basketOrder.Summaries.Tip = orderData.BasketData.TipFee;
    }
    private async Task FinalizeOrderSummariesAsync(Order basketOrder)
    {
        // Charge rows are numbered above the highest existing row number, starting from 0 when
        // there are no rows.
        long maxRowNo = (basketOrder.OrderDetails != null && basketOrder.OrderDetails.Any())
            ? basketOrder.OrderDetails.Max(x => x.RowNo) : 0;
        // -1 means no service fee is excluded. When RemoveServiceCost is set, the product code of
        // the "ServiceFee" charge is looked up, and First throws if the query returns none.
        long _serviceFeeCode = -1;
        if (basketOrder.RemoveServiceCost)
        {
            _serviceFeeCode = (await _mediator.Send(new GetSefarooInvoiceChargeQuery
            {
                Key = "ServiceFee"
            })).Data.First().ProductCode;
        }
        // Each charge becomes a non-primary row with Qty 1 and no discount. Row numbers step by
        // 100000 so charges sort after the products; a highest row of 10300 gives 110300, then
        // 210300.
        foreach (var charge in basketOrder.Summaries.ChargeInvoices)
        {
            if (basketOrder.RemoveServiceCost && _serviceFeeCode > 0 && charge.ProductCode == _serviceFeeCode)
                continue;
            maxRowNo += 100000;
            basketOrder.OrderDetails.Add(new OrderDetail
            {
                IsPrimary = false,
                Qty = 1,
                SumPrice = charge.Price,
                ProductCode = charge.ProductCode,
                RowNo = maxRowNo,
                ProductName = charge.ProductName,
                Tax = charge.Tax,
                Toll = charge.Toll,
                TotalTaxInLine = charge.Tax,
                TotalTollInLine = charge.Toll,
                TotalDiscountInLine = 0
            });
        }
        var roundSetting = await _mediator.Send(new GetRoundSettingQuery());
        // SumDiscount, SumValueAdded and SumNetPrice cover every row including charges, while
        // SumPrice covers primary rows only.
        basketOrder.Summaries.SumDiscount = basketOrder.OrderDetails.Sum(x => x.TotalDiscountInLine);
        basketOrder.Summaries.SumValueAdded = basketOrder.OrderDetails.Sum(x => x.TotalTollInLine + x.TotalTaxInLine);
        basketOrder.Summaries.SumPrice = basketOrder.OrderDetails.Where(x => x.IsPrimary).Sum(x => x.SumPrice);
        basketOrder.Summaries.SumNetPrice = basketOrder.OrderDetails.Sum(x => x.SumPrice - x.TotalDiscountInLine + x.TotalTaxInLine + x.TotalTollInLine);
        // SmartRound rounds the net total with the configured RoundAmountBase; the rounded value
        // replaces the net total and the remainder is stored as RoundAmount.
        var newAmount = _calculator.SmartRound(basketOrder.Summaries.SumNetPrice, roundSetting.Data.RoundAmountBase);
        basketOrder.Summaries.SumNetPrice = newAmount.Rounded;
        basketOrder.Summaries.RoundAmount = newAmount.Remainder;
        ReorderBasketOrderDetails(basketOrder);
    }
    /// <summary>
    /// Groups rows by product code, in the order each product first appears by RowNo, and renumbers
    /// them 10000, 20000 and so on. Rows A(100), B(200), A(300) become A 10000, A 20000, B 30000. A
    /// charge row with the same product code as a product row joins that group.
    /// </summary>
    public void ReorderBasketOrderDetails(Order basketOrder)
    {
        int newRowNoStep = 10000;
        List<OrderDetail> orderedDetails = new List<OrderDetail>();
        HashSet<long> processedProductCodes = new HashSet<long>(); // جهت بررسی محصولات تکراری

        var sortedProductDetails = basketOrder.OrderDetails.OrderBy(x => x.RowNo);

        foreach (var item in sortedProductDetails)
        {
            // HashSet.Add returns false for a product already placed, so each group is emitted
            // once.
            if (!processedProductCodes.Add(item.ProductCode))
                continue;

            var sameProductDetails = basketOrder.OrderDetails
                .Where(x => x.ProductCode == item.ProductCode)
                .OrderBy(x => x.RowNo);

            foreach (var detail in sameProductDetails)
            {
                detail.RowNo = newRowNoStep;
                orderedDetails.Add(detail);
                newRowNoStep += 10000;
            }
        }

        // The same list object is cleared and refilled, so anything holding the list sees the new
        // order.
        basketOrder.OrderDetails.Clear();
        basketOrder.OrderDetails.AddRange(orderedDetails);
    }

    /// <summary>
    /// Runs only when the request asks for a resort. It moves the first row flagged Islast to the
    /// front and renumbers.
    /// </summary>
    private void ReorderIfNeeded(Order orderData, Order basketOrder)
    {
        if (!orderData.Resort)
            return;

        var lastItem = basketOrder.OrderDetails.FirstOrDefault(x => x.Islast);
        basketOrder.OrderDetails = [.. basketOrder.OrderDetails.Where(x => !x.Islast)];

        if (lastItem != null)
        {
            // After FinalizeOrderSummariesAsync every row number is at least 10000, so RowNo 0
            // puts this row's product group first when renumbering.
            lastItem.RowNo = 0;
            basketOrder.OrderDetails.Insert(0, lastItem);
        }

        ReorderBasketOrderDetails(basketOrder);

    }
    /// <summary>
    /// ساخت سفارش از روی فاکتور فروش
    /// </summary>
    private async Task<BaseCommandResponse<Order>> BuildFactorOrderAsync(GetBuildOrderQuery request)
    {
        // Sends GetBuildFactorOrderQuery with only the request's OrderData; GetPriceListAsync
        // reads the OrderDetails of the result.
        return await _mediator.Send(new GetBuildFactorOrderQuery
        {
            OrderData = request.OrderData
        });
    }
    private async Task<BaseCommandResponse<Order>> BuildReserveOrderAsync(GetBuildOrderQuery request)
    {
        // Sends GetBuildReserveOrderQuery with only the request's OrderData; GetPriceListAsync
        // reads the OrderDetails of the result.
        return await _mediator.Send(new GetBuildReserveOrderQuery
        {
            OrderData = request.OrderData
        });
    }
}
