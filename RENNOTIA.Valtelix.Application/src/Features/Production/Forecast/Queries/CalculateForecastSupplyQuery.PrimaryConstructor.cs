/*
 * Builds the raw-material lines of a production forecast from a formula, scaled to a production
 * quantity. The handler loads the formula's supply rows and resolves each row's price from a
 * pricing keyword. It then multiplies the row quantity and total by the requested quantity.
 * Purchase-history prices use the logged-in user's current fiscal year, and totals are rounded to
 * the base currency's decimal count.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

/// <summary>
/// این Query برای نرمال سازی قیمت های پیش بینی مواد اولیه ی مصرفی بر اساس تعداد تولید نوشته شده است
/// </summary>
public class CalculateForecastSupplyQuery : IRequest<BaseCommandResponse<ResultSet<ForecastSupplyDto>>>
{
    public long FormulaSerial { get; set; }

    /// <summary>
    /// Production quantity; each row's Qty and SumPrice scale linearly with it, so 0 gives zero
    /// quantities and totals.
    /// </summary>
    public decimal Qty { get; set; }

    public string? TrackingCode { get; set; }

    /// <summary>
    /// Copied onto every line. TrackingDateLocal is taken from GetSystemDate when this is set and
    /// is null otherwise.
    /// </summary>
    public DateTime? TrackingDate { get; set; }
}

internal sealed class CalculateForecastSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<CalculateForecastSupplyQuery, BaseCommandResponse<ResultSet<ForecastSupplyDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ForecastSupplyDto>>> Handle(CalculateForecastSupplyQuery request, CancellationToken cancellationToken)
    {
        // گرفتن رکورد مواد اولیه از فرمول
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var supplies = await unitOfWork.FormulaRepository.GetAllSupplyAsync(request.FormulaSerial);

        // Only the average-buy and last-buy price lookups below use this year.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // نرمال سازی مقادیر بر اساس تعداد تولید
        var result = new List<ForecastSupplyDto>();
        var decimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
        foreach (var itm in supplies.Result!)
        {
            // در صورت نبود خود محاسبه کن
            var price = 0.0m;
            // The stored Price is a keyword, not a number: @Average_Buy, @Last_Buy, @Default_Buy
            // and @Default_Sale each pick a different lookup. Any other value leaves the price at
            // 0. A string can match at most one of these checks.
            if (itm.Price == "@Average_Buy")
                price = await unitOfWork.ForecastRepository.CalculatePriceAvarageIn(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode, fiscalYear);
            if (itm.Price == "@Last_Buy")
                price = await unitOfWork.ForecastRepository.CalculatePriceLastIn(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode, fiscalYear);
            if (itm.Price == "@Default_Buy")
                price = await unitOfWork.ProductRepository.GetDefaultPriceInAsync(itm.ProductCode);
            if (itm.Price == "@Default_Sale")
                price = await unitOfWork.PriceListRepository.GetDefaultPriceAsync(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode);

            // Price stays per unit while Qty and SumPrice are scaled. For example, price 1.235,
            // request Qty 3, row Qty 1 and 2 decimals give Qty 3 and SumPrice Math.Round(3.705, 2)
            // = 3.70, because decimal Math.Round rounds midpoints to even.
            result.Add(new ForecastSupplyDto
            {
                Code = itm.Code,
                Index = itm.Index,
                Price = price,
                SumPrice = Math.Round(price * request.Qty * itm.Qty, decimalCount),
                Qty = request.Qty * itm.Qty,
                ProductCode = itm.ProductCode,
                ProductId = itm.ProductId,
                ProductName = itm.ProductName,
                ProductPropertyCode = itm.ProductPropertyCode,
                StoreCode = itm.StoreCode,
                StoreName = itm.StoreName,
                Summary = itm.Summary,
                UnitCode = itm.UnitCode,
                UnitName = itm.UnitName,
                TrackingCode = request.TrackingCode,
                TrackingDate = request.TrackingDate,
                TrackingDateLocal = request.TrackingDate?.GetSystemDate()
            });
        }

        // RecordCount is passed through from the loaded supply set rather than counted from the
        // built list.
        return new BaseCommandResponse<ResultSet<ForecastSupplyDto>>
        {
            Data = new ResultSet<ForecastSupplyDto>
            {
                Result = result,
                RecordCount = supplies.RecordCount
            }
        };
    }
}
