/*
 * Builds the waste lines of a production forecast by the same steps as the supply calculation, but
 * from the formula's waste rows. Each row's price keyword is resolved to a price, and the row
 * quantity is multiplied by the requested production quantity. The total is rounded to the base
 * currency's decimal count, and the request's tracking code and date are stamped on every line.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

/// <summary>
/// این Query برای نرمال سازی قیمت های پیش بینی پسماند بر اساس تعداد تولید نوشته شده است
/// </summary>
public class CalculateForecastWasteQuery : IRequest<BaseCommandResponse<ResultSet<ForecastWasteDto>>>
{
    public long FormulaSerial { get; set; }

    /// <summary>
    /// Multiplier for every waste row's quantity and total; doubling it doubles both.
    /// </summary>
    public decimal Qty { get; set; }

    public string? TrackingCode { get; set; }

    public DateTime? TrackingDate { get; set; }
}

internal sealed class CalculateForecastWasteQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<CalculateForecastWasteQuery, BaseCommandResponse<ResultSet<ForecastWasteDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ForecastWasteDto>>> Handle(CalculateForecastWasteQuery request, CancellationToken cancellationToken)
    {
        // گرفتن رکورد پسماند از فرمول
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var wastes = await unitOfWork.FormulaRepository.GetAllWasteAsync(request.FormulaSerial);

        // Fiscal year used only by the average and last purchase-price lookups.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // نرمال سازی مقادیر بر اساس تعداد تولید
        var result = new List<ForecastWasteDto>();
        var decimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
        foreach (var itm in wastes.Result!)
        {
            // در صورت نبود خود محاسبه کن
            var price = 0.0m;
            // Unrecognised keywords, including an empty Price, fall through every check and keep a
            // price of 0, so that line's SumPrice is 0.
            if (itm.Price == "@Average_Buy")
                price = await unitOfWork.ForecastRepository.CalculatePriceAvarageIn(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode, fiscalYear);
            if (itm.Price == "@Last_Buy")
                price = await unitOfWork.ForecastRepository.CalculatePriceLastIn(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode, fiscalYear);
            if (itm.Price == "@Default_Buy")
                price = await unitOfWork.ProductRepository.GetDefaultPriceInAsync(itm.ProductCode);
            if (itm.Price == "@Default_Sale")
                price = await unitOfWork.PriceListRepository.GetDefaultPriceAsync(itm.ProductCode, itm.ProductPropertyCode, itm.UnitCode);

            // For example, price 2.5, request Qty 4, row Qty 0.5 and 2 decimals give Qty 2 and
            // SumPrice 5.00. Price itself is left per unit.
            result.Add(new ForecastWasteDto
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

        // The count is taken from the repository's waste set, not from the list built here.
        return new BaseCommandResponse<ResultSet<ForecastWasteDto>>
        {
            Data = new ResultSet<ForecastWasteDto>
            {
                Result = result,
                RecordCount = wastes.RecordCount
            }
        };
    }
}
