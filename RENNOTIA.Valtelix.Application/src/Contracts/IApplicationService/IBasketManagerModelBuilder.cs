/*
 * Builds a BasketManagerModel asynchronously from optional order, table, pager, guest, sale type,
 * hall, customer and fiscal year values, plus a button state string.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Basket;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService;

public interface IBasketManagerModelBuilder
{
    Task<BasketManagerModel> BuildAsync(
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
    short? fiscalYear);
}
