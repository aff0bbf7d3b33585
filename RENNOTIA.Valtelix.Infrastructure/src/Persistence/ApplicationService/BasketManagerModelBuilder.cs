/*
 * Builds the model for the basket screen. It sends a series of MediatR queries one after another
 * and combines their results with the current date and the order values the caller passed in.
 * BuildAsync first resolves the menu code, because both the order model and the first-category
 * lookup depend on it. Each nullable order input gets a fallback value before it is packed into an
 * Order inside the returned BasketManagerModel. The injected mediator is the only state the class
 * holds.
 */
using RENNOTIA.Valtelix.Application.Models.Enums;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Basket;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.WorkFlow.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService;

public class BasketManagerModelBuilder : IBasketManagerModelBuilder
{
    private readonly IMediator _mediator;

    public BasketManagerModelBuilder(IMediator mediator)
    {
        _mediator = mediator;
    }

    public async Task<BasketManagerModel> BuildAsync(
        short? code,
        long? factorCode,
        long? reserveCode,
        bool? editable,
        short? tableCode,
        short? pagerCode,
        short? guestCount,
        short? saleTypeCode,
        string btnState,
        short? hallCode,
        long? customerCode,
        short? fiscalYear)
    {
        long defaultCustomerCode = await GetDefaultCustomerCode();
        int notConfirmedCount = await GetNotConfirmedOrderCount();
        List<ActiveButton> activeButtons = await GetActiveButtons(saleTypeCode, btnState);
        string systemDate = DateExtensions.GetSystemDate(DateTime.Now);
        string dayOfWeek = DateExtensions.GetPersianDayOfWeek(DateTime.Now);
        // An explicit menu code is used as given; otherwise the first menu is picked. It must be
        // resolved before CreateOrderModel and GetFirstCategoryCode, since both use it.
        short menuCode = await GetMenuCode(code);

        Order orderData = CreateOrderModel(
            factorCode, reserveCode, editable, menuCode, tableCode, pagerCode,
            guestCount, saleTypeCode, activeButtons, hallCode, customerCode, fiscalYear);

        // Depends on the resolved menu code. It falls back to 0 when that menu has no categories,
        // including when the menu code itself fell back to 0.
        short categoryCode = await GetFirstCategoryCode(menuCode);

        return new BasketManagerModel
        {
            MenuCode = menuCode,
            CategoryCode = categoryCode,
            DefaultCustomerCode = defaultCustomerCode,
            NotConfirmedCount = notConfirmedCount,
            Date = systemDate,
            DayOfWeek = dayOfWeek,
            OrderData = orderData
        };
    }

    private async Task<short> GetMenuCode(short? code)
    {
        // Example: code null and menus with codes [5, 7] gives 5. An empty menu list gives 0.
        if (code.HasValue) return code.Value;

        var menuResult = await _mediator.Send(new GetMenuItemsQuery());
        return menuResult.Data.Result.FirstOrDefault()?.Code ?? 0;
    }

    private async Task<short> GetFirstCategoryCode(short menuCode)
    {
        var menuCategoryResult = await _mediator.Send(new GetMenuMenuCategoriesQuery { Code = menuCode });
        return menuCategoryResult.Data.FirstOrDefault()?.Code ?? 0;
    }
    
    private async Task<long> GetDefaultCustomerCode()
    {
        var result = await _mediator.Send(new GetKeyValueQuery { Key = nameof(RestaurantKeys.DefaultCustomer) });
        // The default customer is kept as a key-value entry and converted to a long with ToLong.
        return result.Data.ToLong();
    }

    private async Task<int> GetNotConfirmedOrderCount()
    {
        var result = await _mediator.Send(new GetNotConfirmedOrderingCountQuery());
        return result.Data;
    }

    private async Task<List<ActiveButton>> GetActiveButtons(short? saleTypeCode, string btnState)
    {
        // The query is filtered only by btnState; saleTypeCode is not sent.
        var result = await _mediator.Send(new GetActiveButtonQuery { btnState = btnState });
        return result.Data.ToList();
    }

    private SaleTypes ConvertToSaleType(short? saleTypeCode)
    {
        // Only numeric values defined in SaleTypes are cast directly. A null or undefined code,
        // for example 99 when no member has that value, becomes (SaleTypes)(-1).
        return saleTypeCode.HasValue && Enum.IsDefined(typeof(SaleTypes), (int)saleTypeCode.Value)
            ? (SaleTypes)saleTypeCode.Value
            : (SaleTypes)(-1);
    }
    
    private Order CreateOrderModel(
        long? factorCode, long? reserveCode, bool? editable, short? menuCode,
        short? tableCode, short? pagerCode, short? guestCount, short? saleTypeCode,
        List<ActiveButton> actionButtons, short? hallCode, long? customerCode, short? fiscalYear)
    {
        // Most missing values become 0 or false. HallCode and FiscalYear stay nullable and are
        // copied as given.
        return new Order
        {
            FactorCode = factorCode ?? 0,
            Editable = editable ?? false,
            ActionButtons = actionButtons,
            TableCode = tableCode ?? 0,
            ReserveCode = reserveCode ?? 0,
            PagerNo = pagerCode ?? 0,
            GuestCount = guestCount ?? 0,
            SaleType = ConvertToSaleType(saleTypeCode),
            MenuCode = menuCode ?? 0,
            HallCode = hallCode,
            CustomerCode = customerCode ?? 0,
            FiscalYear = fiscalYear
        };
    }
}
