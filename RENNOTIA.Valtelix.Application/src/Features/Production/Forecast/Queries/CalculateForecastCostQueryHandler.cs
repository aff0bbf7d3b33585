/*
 * Builds a cost forecast for a formula: reads the formula's cost lines through the unit of work,
 * scales each line's amount by the requested quantity, and returns them in a BaseCommandResponse
 * with the repository's record count.
 */
using MediatR;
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

    #region ResultObject
    #endregion

    #region CalculateForecastCostQueryHandler
    sealed class CalculateForecastCostQueryHandler : IRequestHandler<CalculateForecastCostQuery, BaseCommandResponse<ResultSet<ForecastCostDto>>>
    {
        #region members & constructor
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public CalculateForecastCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region Handle
        public async Task<BaseCommandResponse<ResultSet<ForecastCostDto>>> Handle(CalculateForecastCostQuery request, CancellationToken cancellationToken)
        {
            // Only FormulaSerial selects the cost lines; Qty is applied afterwards, line by line.
            var formulaCost = await unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllCostAsync(request.FormulaSerial);

            var result = new List<ForecastCostDto>();
            foreach (var fc in formulaCost.Result)
            {
                // Each line keeps its code, name and summary, and its Amount becomes the
                // ToDecimal(-1) result times request.Qty, so an amount of 250 with Qty 4 gives
                // 1000.
                result.Add(new ForecastCostDto()
                {
                    Amount = fc.Amount.ToDecimal(-1) * request.Qty,
                    CostTypeCode = fc.CostTypeCode,
                    CostTypeName = fc.CostTypeName,
                    Summary= fc.Summary
                });
            }
            
            // RecordCount is copied from the repository result rather than counted from the built
            // list.
            return new BaseCommandResponse<ResultSet<ForecastCostDto>>()
            {
                Data = new ResultSet<ForecastCostDto>() { Result = result, RecordCount=formulaCost.RecordCount }
            };
        }
        #endregion
    }
    #endregion

}
