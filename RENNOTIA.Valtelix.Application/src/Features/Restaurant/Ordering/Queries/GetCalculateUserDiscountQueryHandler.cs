/*
 * Works out the per-line discount, tax and toll and the rounded amount payable for an order,
 * without saving anything. Handle first reads two settings: the price method for discounts and the
 * rounding base. With the UI-price method, CalDiscountWithoutMenu keeps the prices sent by the
 * client and adds tax and toll from value-added rates. Otherwise SelectionMenu resolves a menu
 * code, MapToBasket turns the request items into basket products, and a basket-building query
 * prices them against that menu. Both paths total each line as (SumPrice - Discount) + Tax + Toll,
 * raise a negative total to zero, and pass it to SmartRound.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

internal sealed class GetCalculateUserDiscountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator, IHttpContextAccessor httpContextAccessor, IPriceCalculatorService priceCalculator)
    : IRequestHandler<GetCalculateUserDiscountQuery, BaseCommandResponse<FactorAndDetailItemsParamDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;
    private readonly IHttpContextAccessor _httpContextAccessor = httpContextAccessor;
    private readonly IPriceCalculatorService _priceCalculator = priceCalculator;

    /// <summary>
    /// Returns PayAmount, RoundAmount and the computed OrderItems inside a BaseCommandResponse. If
    /// menu resolution returns null it throws, so callers must be ready for an exception as well as
    /// a normal response.
    /// </summary>
    public async Task<BaseCommandResponse<FactorAndDetailItemsParamDto>> Handle(GetCalculateUserDiscountQuery request, CancellationToken cancellationToken)
    {
        FactorAndDetailItemsParamDto result = new();
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Both settings are read before branching because the price method chooses the path and
        // both paths need the rounding base.
        var method = await _mediator.Send(new GetSelectPriceMethodForCalDiscountQuery());
        var roundSetting = await _mediator.Send(new GetRoundSettingQuery());

        if (method.Data.SelectionPriceMethodology == SelectionPriceMethodForDiscount.UIPrice)
        {
            result.OrderItems = await CalDiscountWithoutMenu(request.Order, unitOfWork);
            // Example: a line with SumPrice 100, Discount 20, Tax 7 and Toll 2 adds 89. A second
            // line of 50, 0, 3 and 0 adds 53, so price is 142 before rounding.
            decimal price = result.OrderItems.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
            // A negative total, for example when discounts are larger than prices, is raised to
            // zero so SmartRound never receives a negative amount.
            if (price < 0)
                price = 0;

            // The rounded total becomes PayAmount, and the second tuple value is kept separately
            // as RoundAmount.
            var rounded = _priceCalculator.SmartRound(price, roundSetting.Data.RoundAmountBase);
            result.PayAmount = rounded.roundedPrice;
            result.RoundAmount = rounded.roundedAmount;
            return new BaseCommandResponse<FactorAndDetailItemsParamDto>
            {
                Data = result
            };
        }

        List<OrderingItemParamDto> items = [];

        // A null result means no menu could be chosen: no request menu, no usable invoice summary,
        // and either no single product menu or a cookie that does not match one of several menus.
        var menuCode = await SelectionMenu(request.Order);
        if (menuCode == null)
            throw new Exception("منو یافت نشد");
        // The resolved code is written back into the request, so the check below and the Order
        // built from it use the resolved value and not the one the client sent.
        request.Order.MenuCode = menuCode;
        // If resolution gives 0, this block is skipped and the response carries a result with no
        // items and no amounts set.
        if (request.Order.MenuCode != null && request.Order.MenuCode != 0)
        {
            var p = new Order()
            {
                CustomerCode = request.Order.AudienceCode.GetValueOrDefault(),
                FactorCode = request.Order.FactorCode.GetValueOrDefault(),
                ReserveCode = request.Order.ReserveCode.GetValueOrDefault(),
                MenuCode = request.Order.MenuCode.GetValueOrDefault(),
                SaleType = (SaleTypes)request.Order.Type,
                FiscalYear = request.Order.FiscalYear,
            };

            // MapToBasket converts each request item into a basket product, including its modifier
            // codes and any client-side discount.
            p.BasketData.Products.AddRange(request.Order.Items.Select(x => MapToBasket(x)));

            // The basket query prices the order against the resolved menu. The totals below use
            // the order details it returns, not the prices sent in the request.
            var calculatedOrder = await _mediator.Send(new GetBuildBasketOrderQuery { OrderData = p });
            foreach (var item in calculatedOrder.Data.OrderDetails)
            {
                // Tax and Toll are taken from the line totals of the priced detail, and modifiers
                // are reduced to their codes.
                items.Add(new
                    OrderingItemParamDto()
                {
                    Code = item.Code,
                    ProductCode = item.ProductCode,
                    ProductPropertyCode = item.ProductPropertyCode,
                    Discount = item.Discount,
                    Qty = item.Qty,
                    SumPrice = item.SumPrice,
                    Tax = item.TotalTaxInLine,
                    Toll = item.TotalTollInLine,
                    Modifiers = item.Modifiers.Select(x => x.Code),
                    Summary = item.Summary,
                });
            }

            result.OrderItems = items;
            decimal price = result.OrderItems.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
            if (price < 0)
                price = 0;

            var rounded = _priceCalculator.SmartRound(price, roundSetting.Data.RoundAmountBase);
            result.PayAmount = rounded.roundedPrice;
            result.RoundAmount = rounded.roundedAmount;
        }

        return new BaseCommandResponse<FactorAndDetailItemsParamDto>
        {
            Data = result
        };
    }

    /// <summary>
    /// Precedence: a non-zero request MenuCode is used as given. Otherwise the first non-empty
    /// summary field of the order's invoice is used. If that is still 0, the menus of the ordered
    /// products are checked, and a request cookie settles the choice when there is more than one.
    /// </summary>
    private async Task<short?> SelectionMenu(CreateOrderingDataDto order)
    {
        short? menuResult = null;

        if (order.MenuCode == null || order.MenuCode == 0)
        {
            short menuCode = 0;
            if (order.FactorCode != null)
            {
                var r = await _mediator.Send(new GetRizFactorQuery()
                {
                    FiscalYear = (order.FiscalYear == null || order.FiscalYear == 0) ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : order.FiscalYear.Value,
                    Serial = order.FactorCode.Value
                });
                if (r != null)
                {
                    if (r.Data.Any(x => x.SummeryRiz01 != null && x.SummeryRiz01 != ""))
                    {
                        // FirstOrDefault uses the same predicate as the Any check above, so it
                        // finds a row here. If the parsed value is 0, menuCode stays 0 and the
                        // product lookup below still runs.
                        menuCode = r.Data.FirstOrDefault(x => x.SummeryRiz01 != null && x.SummeryRiz01 != "").SummeryRiz01.ToShort(0);
                        menuResult = menuCode;
                    }
                }
            }

            if (menuCode == 0)
            {
                var productsMenu = await _mediator.Send(new GetMenuByProductsCodeQuery()
                {
                    ProductCodeList = order.Items.Select(x => x.ProductCode).ToList()
                });

                // When every ordered product belongs to one menu, that menu is chosen.
                if (productsMenu.Data != null && productsMenu.Data.Count == 1)
                    menuResult = productsMenu.Data.FirstOrDefault().Code;

                // With several candidate menus, the cookie value is used only if it matches one of
                // their codes. Otherwise menuResult stays null and Handle throws.
                if (productsMenu.Data != null && productsMenu.Data.Count > 1)
                {
                    string myCookieValue = _httpContextAccessor.HttpContext.Request.Cookies["sefarooMenu"];
                    if (productsMenu.Data.Any(x => x.Code == myCookieValue.ToShort(-1)))
                        menuResult = myCookieValue.ToShort(-1);
                }
            }
        }
        else
            menuResult = order.MenuCode;
        return menuResult;
    }

    /// <summary>
    /// Builds one output line per request item, keeping the client's SumPrice and Discount and
    /// adding tax and toll amounts computed from the product's value-added rates. Each item costs
    /// up to three mediator or repository calls.
    /// </summary>
    private async Task<List<OrderingItemParamDto>> CalDiscountWithoutMenu(CreateOrderingDataDto Order, IUnitOfWork unitOfWork)
    {
        List<OrderingItemParamDto> result = [];

        foreach (var item in Order.Items)
        {
            // The sale document type is fetched again for every item, although it does not depend
            // on the item.
            var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);

            // Rates are looked up by date. The current time is used unless a non-zero FactorCode
            // points to an invoice whose date can be loaded, and then that date is used.
            var factorDate = DateTime.Now;
            if (Order.FactorCode != null && Order.FactorCode != 0)
            {
                var orderInvoice = await _mediator.Send(new GetOrderingInvoiceQuery()
                {
                    Serial = Order.FactorCode.Value,
                    FiscalYear = ((Order.FiscalYear == null || Order.FiscalYear == 0)
                                    ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : Order.FiscalYear.Value)
                });
                if (orderInvoice != null && orderInvoice.Data != null)
                {
                    factorDate = orderInvoice.Data.Date;
                }
            };

            var valueAddedInfo = await _mediator.Send(new GetValueAddedByProductCodeQuery()
            {
                DocumentTypeCode = documentType.Code,
                FactorDate = factorDate,
                ProductCode = item.ProductCode
            });

            // First throws if the value-added query returns no rows for the product, so every
            // product needs at least one rate entry.
            var tax = valueAddedInfo.Data.First().Tax;
            var toll = valueAddedInfo.Data.First().Toll;

            // The same calculator is used for both amounts, once with the tax rate and once with
            // the toll rate, on the same price and discount.
            var taxPrice = _priceCalculator.CalculateLineTax(item.SumPrice, item.Discount, tax);
            var tollPrice = _priceCalculator.CalculateLineTax(item.SumPrice, item.Discount, toll);

            result.Add(new OrderingItemParamDto()
            {
                Code = item.Code,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                MenuCode = Order.MenuCode,
                Modifiers = item.Modifiers.Any() ? item.Modifiers.Select(x => x.Value).ToList() : [],
                ProductCode = item.ProductCode,
                ProductPropertyCode = item.ProductPropertyCode,
                Qty = item.Qty,
                Summary = item.Summary,
                Tax = taxPrice,
                Toll = tollPrice
            });
        }
        return result;
    }

    /// <summary>
    /// A null Code becomes 0. ModifierCode starts as an empty list and is replaced by the modifier
    /// values cast to short only when Modifiers is non-null and non-empty.
    /// </summary>
    private BasketProduct MapToBasket(CreateOrderingItemDataDto dto)
    {
        var basket = new BasketProduct()
        {
            ProductCode = dto.ProductCode,
            Qty = dto.Qty,
            Description = dto.Summary,
            ModifierCode = [],
            SumPrice = dto.SumPrice,
            Code = dto.Code ?? 0,
            Discount = dto.Discount
        };

        if (dto.Modifiers != null && dto.Modifiers.Any())
        {
            basket.ModifierCode = dto.Modifiers.Select(x => (short)x).ToList();
        }
        return basket;
    }
}
