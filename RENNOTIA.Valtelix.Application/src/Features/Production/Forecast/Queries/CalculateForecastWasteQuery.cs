/*
 * Builds the waste list for producing a quantity of a formula, following the same flow as the
 * supply calculation. The formula's waste lines are read, and each is priced by the mode named in
 * its Price field. Quantities are scaled by the requested quantity, and the request's tracking
 * code and date are copied onto every line. Purchase-based prices use the logged-in user's fiscal
 * year, and line totals are rounded to the base currency's decimal count.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries
{
    /// <summary>
    /// Input for the waste calculation; TrackingCode and TrackingDate are optional and are only
    /// passed through to the result.
    /// </summary>
    public class CalculateForecastWasteQuery : IRequest<BaseCommandResponse<ResultSet<ForecastWasteDto>>>
    {
        #region Data
        public long FormulaSerial { get; set; }
        public decimal Qty { get; set; }
        public string? TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }
        #endregion
	}

    #region ResultObject
    #endregion

    #region CalculateForecastWasteQueryHandler
    sealed class CalculateForecastWasteQueryHandler : IRequestHandler<CalculateForecastWasteQuery, BaseCommandResponse<ResultSet<ForecastWasteDto>>>
    {
        #region members & constructor
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITokenHelper tokenHelper;

        public CalculateForecastWasteQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
        }
        #endregion

        #region Handle
        public async Task<BaseCommandResponse<ResultSet<ForecastWasteDto>>> Handle(CalculateForecastWasteQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork=unitOfWorkContext.GetUnitOfWork(); 

            // Waste lines are selected by FormulaSerial alone; the request Qty is applied to each
            // line below.
            var formulaWastes =await unitOfWork.FormulaRepository.GetAllWasteAsync(request.FormulaSerial);
            var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

            var result = new List<ForecastWasteDto>();

            // Sets the decimal places for the Math.Round applied to SumPrice.
            var serialMultiplier = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            decimal price;
            foreach (var item in formulaWastes.Result)
            {
                // Cleared on each iteration, so an unrecognised Price mode gives 0 instead of
                // carrying over the last line's price.
                price = 0;
                
               

                // The price modes are: average or last purchase price in the fiscal year, from
                // ForecastRepository; default purchase price by product code only, from
                // ProductRepository; and default sale price, from PriceListRepository.
                if (item.Price== "@Average_Buy")
                {
                    price= await unitOfWork.ForecastRepository.CalculatePriceAvarageIn(item.ProductCode, item.ProductPropertyCode, item.UnitCode, fiscalYear);
                }

                if (item.Price == "@Last_Buy")
                {
                    price = await unitOfWork.ForecastRepository.CalculatePriceLastIn(item.ProductCode, item.ProductPropertyCode, item.UnitCode, fiscalYear);
                }

                if (item.Price == "@Default_Buy")
                {
                    price = await unitOfWork.ProductRepository.GetDefaultPriceInAsync(item.ProductCode);
                }

                if (item.Price == "@Default_Sale")
                {
                    price = await unitOfWork.PriceListRepository.GetDefaultPriceAsync(item.ProductCode, item.ProductPropertyCode, item.UnitCode);
                }
                // For example, price 8.125, request Qty 3, line Qty 0.5 and 2 decimals give Qty
                // 1.5 and SumPrice Math.Round(12.1875, 2) = 12.19.
                result.Add(new ForecastWasteDto()
                {
                    Code = item.Code,
                    Index = item.Index,
                    Price = price,
                    SumPrice = Math.Round(price*request.Qty*item.Qty,serialMultiplier),
                    Qty = request.Qty*item.Qty,
                    ProductCode = item.ProductCode,
                    ProductId = item.ProductId,
                    ProductName = item.ProductName,
                    ProductPropertyCode = item.ProductPropertyCode,
                    StoreCode = item.StoreCode,
                    StoreName = item.StoreName,
                    Summary = item.Summary,
                    UnitCode = item.UnitCode,
                    UnitName = item.UnitName,
                    TrackingCode=request.TrackingCode,TrackingDate=request.TrackingDate,
                    TrackingDateLocal=request.TrackingDate?.GetSystemDate()
                });
            }

            // RecordCount is the repository's count, not the size of the built list.
            return new BaseCommandResponse<ResultSet<ForecastWasteDto>>()
            {
                Data = new ResultSet<ForecastWasteDto>() { Result = result, RecordCount = formulaWastes.RecordCount }
            };
        }
        #endregion
    }
    #endregion

}
