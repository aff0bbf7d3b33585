/*
 * Works out the line amounts and the payable total for an order, following one of two pricing
 * paths chosen by a system setting. When the setting selects UI prices, each item keeps the price
 * and discount sent by the client, and only its tax and toll are recomputed from value-added
 * rates. Otherwise a menu is resolved for the order, and the items are rebuilt by the
 * basket-building query, whose per-line amounts are used. Both paths sum the lines, clamp the
 * total at zero, and split it into a rounded pay amount and a rounding remainder.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Models.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetCalculateUserDiscountQuery : CreateOrderingDataDto, IRequest<BaseCommandResponse<FactorAndDetailItemsParamDto>>
{
    /// <summary>
    /// The order to price; the handler reads all order data from this property.
    /// </summary>
    public CreateOrderingDataDto Order { get; set; }
}

internal sealed class GetCalculateUserDiscountQueryHandler : IRequestHandler<GetCalculateUserDiscountQuery, BaseCommandResponse<FactorAndDetailItemsParamDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
    private readonly IHttpContextAccessor _httpContextAccessor;
    /// <summary>
    /// Supplies the rounding and per-line tax formulas used by both pricing paths.
    /// </summary>
    private readonly IPriceCalculatorService _priceCalculator;

    public GetCalculateUserDiscountQueryHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        IMediator mediator,
        IHttpContextAccessor httpContextAccessor,
        IPriceCalculatorService priceCalculator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _mediator = mediator;
        _httpContextAccessor = httpContextAccessor;
        _priceCalculator = priceCalculator;
    }

    public async Task<BaseCommandResponse<FactorAndDetailItemsParamDto>> Handle(GetCalculateUserDiscountQuery request, CancellationToken cancellationToken)
    {
        FactorAndDetailItemsParamDto factorInformation = new();
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The price-method setting decides which path runs; the round setting supplies the base
        // that SmartRound receives on either path.
        var method = await _mediator.Send(new GetSelectPriceMethodForCalDiscountQuery());
        var roundSetting = await _mediator.Send(new GetRoundSettingQuery() { });

        if (method.Data.SelectionPriceMethodology == SelectionPriceMethodForDiscount.UIPrice)
        {
            factorInformation.OrderItems = await CalDiscountWithoutMenu(request.Order, unitOfWork);
            // Each line adds its price after discount, plus tax and toll; for example SumPrice
            // 100, Discount 20, Tax 8 and Toll 2 add 90.
            decimal factorTotal = factorInformation.OrderItems.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
            // A negative total, which arises when discounts exceed prices, is clamped to zero
            // before rounding.
            if (factorTotal < 0)
            {
                factorTotal = 0;
            }
            var roundedAmount = _priceCalculator.SmartRound(factorTotal, roundSetting.Data.RoundAmountBase);

            // PayAmount receives the rounded figure and RoundAmount the part removed by rounding.
            factorInformation.PayAmount = roundedAmount.Rounded;
            factorInformation.RoundAmount = roundedAmount.Remainder;
            return factorInformation;
        }
        else
        {
            List<OrderingItemParamDto> items = [];

            // A null menu code means no menu could be determined, and the request stops with an
            // exception; a found code is written back into the order.
            var menuCode = await SelectionMenu(request.Order);

            if (menuCode == null)
                throw new Exception("منو یافت نشد");
            else
                request.Order.MenuCode = menuCode;


            short? menu = request.Order.MenuCode;
            // When the resolved code is 0, this block is skipped and the response carries a result
            // with no items or amounts.
            if (menu != null && menu != 0)
            {
                // Missing customer, factor and reserve codes become 0 here, and the order type is
                // cast straight to SaleTypes.
                var order = new Order()
                {
                    CustomerCode = request.Order.AudienceCode.GetValueOrDefault(),
                    FactorCode = request.Order.FactorCode.GetValueOrDefault(),
                    ReserveCode = request.Order.ReserveCode.GetValueOrDefault(),
                    MenuCode = request.Order.MenuCode ?? 0,
                    SaleType = (SaleTypes)request.Order.Type,
                    FiscalYear = request.Order.FiscalYear
                };

                order.BasketData.Products.AddRange(
                     request.Order.Items.Select(x => MapToBasket(x))
                );

                // The basket-building query recalculates each line against the menu, and its Data
                // is taken as non-null. Its per-line tax and toll totals become the item's Tax and
                // Toll.
                foreach (var item in (await _mediator.Send(new GetBuildBasketOrderQuery() { OrderData = order })).Data!.OrderDetails)
                {
                    items.Add(new OrderingItemParamDto()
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
                        StoreCode = item.StoreCode,
                    });
                }


                factorInformation.OrderItems = items;

                decimal factorTotal = factorInformation.OrderItems.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
                if (factorTotal < 0)
                {
                    factorTotal = 0;
                }

                var roundedAmount = _priceCalculator.SmartRound(factorTotal, roundSetting.Data.RoundAmountBase);

                factorInformation.PayAmount = roundedAmount.Rounded;
                factorInformation.RoundAmount = roundedAmount.Remainder;
            }

            return new() { Data = factorInformation };
        }
    }


    /// <summary>
    /// Resolves the menu in priority order. An explicit non-zero MenuCode wins. Next comes the menu
    /// stored on an existing factor. After that comes the menu found for the ordered product codes
    /// when exactly one matches. When several match, the menu named in a request cookie is used if
    /// it is among them. Returns null when none of these yields a menu.
    /// </summary>
    private async Task<short?> SelectionMenu(CreateOrderingDataDto order)
    {
        short? menuResult = null;

        if (order.MenuCode == null || order.MenuCode == 0)
        {
            short menuCode = 0;

            if (order.FactorCode != null)
            {
                // An unset or zero fiscal year falls back to the current year of the logged-in
                // user.
                var riz = await _mediator.Send(new GetRizFactorQuery() { FiscalYear = (order.FiscalYear == 0 || order.FiscalYear == null) ? _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) : order.FiscalYear.Value, Serial = order.FactorCode.Value });

                if (riz != null)
                    if (riz.Data.Any(x => x.SummeryRiz01 != null && x.SummeryRiz01 != ""))
                    {

                        // The first factor row with a non-empty SummeryRiz01 supplies the menu
                        // code, parsed as a short.
                        menuCode = riz.Data.FirstOrDefault(x => x.SummeryRiz01 != null && x.SummeryRiz01 != "")!.SummeryRiz01.ToShort();

                        menuResult = menuCode;
                    }
            }
            // Reached both when there is no factor and when the factor rows carry no menu value.
            if (menuCode == 0)
            {
                //فهمیدن منو براساس محصولات
                //برای این که اگر منو بیشتر از یک جا استفاده شده باشد ایجازه ثبت سفارش ندهید
                var menu = await _mediator.Send(new GetMenuByProductsCodeQuery() { ProductCodeList = order.Items.Select(x => x.ProductCode).ToList() });

                if (menu.Data != null && menu.Data.Count == 1)
                {
                    menuResult = menu.Data.FirstOrDefault()!.Code;
                }
                else if (menu.Data != null && menu.Data.Count > 1)
                {
                    // HttpContext must be present here. With several candidate menus, the cookie
                    // value is accepted only if it parses to the code of one of them, so an absent
                    // or non-matching value leaves the result null.
                    var myCookieValue = _httpContextAccessor.HttpContext!.Request.Cookies["sefarooMenu"];
                    if (menu.Data.Any(x => x.Code == myCookieValue.ToShort(-1)))
                    {

                        menuResult = myCookieValue.ToShort(-1);
                    }

                }
            }
        }
        else
        {
            menuResult = order.MenuCode;
        }

        return menuResult;
    }

    /// <summary>
    /// Keeps each item's client-sent price and discount and recomputes only tax and toll, using the
    /// rates valid on the factor date for the sale document type.
    /// </summary>
    private async Task<List<OrderingItemParamDto>> CalDiscountWithoutMenu(CreateOrderingDataDto order, IUnitOfWork unitOfWork)
    {
        List<OrderingItemParamDto> result = [];

        foreach (var item in order.Items)
        {
            // The top sale document type is looked up again for every item, since the call sits
            // inside the loop.
            var documentType = await unitOfWork.DocumentTypeRepository.GetTopByParentAsync(DocumentTypeParent.Sale);

            // New orders use today's rates; an existing factor whose invoice is found uses the
            // invoice date instead.
            var factorDate = DateTime.Now;

            if (order.FactorCode != null && order.FactorCode != 0)
            {
                var invoiceResponse = await _mediator.Send(new GetOrderingInvoiceQuery() { FiscalYear = (order.FiscalYear == 0 || order.FiscalYear == null) ? _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) : order.FiscalYear.Value, Serial = order.FactorCode.Value });
                if (invoiceResponse != null && invoiceResponse.Data != null)
                    factorDate = invoiceResponse.Data.Date;
            }

            var valueAdded = await _mediator.Send(new GetValueAddedByProductCodeQuery
            {
                DocumentTypeCode = documentType.Code,
                FactorDate = factorDate,
                ProductCode = item.ProductCode
            });

            // Only the first returned rate entry is used; First throws if the lookup returns none.
            var tax = valueAdded.Data.First().Tax;
            var toll = valueAdded.Data.First().Toll;

            var newLineTax = _priceCalculator.CalculateLineTax(item.SumPrice, item.Discount, tax);
            // Toll goes through the same line formula as tax, with the toll rate in place of the
            // tax rate.
            var newLineToll = _priceCalculator.CalculateLineTax(item.SumPrice, item.Discount, toll);

            // Value is read on every modifier entry, so each must be non-null; an item with no
            // modifiers gets an empty list.
            result.Add(new OrderingItemParamDto()
            {
                Code = item.Code,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                MenuCode = order.MenuCode,
                Modifiers = item.Modifiers.Any() ? item.Modifiers.Select(x => x!.Value).ToList() : new List<short>(),
                ProductCode = item.ProductCode,
                ProductPropertyCode = item.ProductPropertyCode,
                Qty = item.Qty,
                Summary = item.Summary,
                Tax = newLineTax,
                Toll = newLineToll,
                StoreCode = item.StoreCode,
            });
        }

        return result;
    }

    /// <summary>
    /// Copies an order item into the basket shape that the basket-building query reads; a null Code
    /// becomes 0 and Summary becomes the Description.
    /// </summary>
    private BasketProduct MapToBasket(CreateOrderingItemDataDto dto)
    {
        var product = new BasketProduct
        {
            ProductCode = dto.ProductCode,
            Qty = dto.Qty,
            Description = dto.Summary,
            ModifierCode = new(),
            SumPrice = dto.SumPrice,
            Code = dto.Code!.GetValueOrDefault(),
            Discount = dto.Discount,
            StoreCode = dto.StoreCode,
        };

        // ModifierCode stays an empty list when the item has no modifiers; otherwise every entry
        // must be non-null.
        if (dto.Modifiers != null && dto.Modifiers.Any())
        {
            product.ModifierCode = dto.Modifiers.Select(mod => mod!.Value).ToList();
        }

        return product;
    }
}
