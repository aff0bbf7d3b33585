/*
 * Returns a filtered, sorted and paged list of the cost lines stored for one forecast. The request
 * goes straight to ForecastRepository, and the result set is wrapped unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries
{
    /// <summary>
    /// Filter, Sort and PageNo come from FilterModel and are forwarded as they are.
    /// </summary>
    public class GetAllForecastCostQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ForecastCostDto>>>
    {
        #region Data
        /// <summary>
        /// Selects the forecast whose cost lines are listed.
        /// </summary>
        public long ForecastCode { get; set; }
        #endregion
	}

    #region ResultObject
    #endregion

    #region GetAllForecastCostQueryHandler
    sealed class GetAllForecastCostQueryHandler : IRequestHandler<GetAllForecastCostQuery, BaseCommandResponse<ResultSet<ForecastCostDto>>>
    {
        #region members & constructor
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetAllForecastCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region Handle
        public async Task<BaseCommandResponse<ResultSet<ForecastCostDto>>> Handle(GetAllForecastCostQuery request, CancellationToken cancellationToken)
        {
            // Unlike the formula cost calculation, nothing here is scaled or rewritten; the
            // repository's ResultSet, including its record count, becomes the response data.
            var model = await unitOfWorkContext.GetUnitOfWork().ForecastRepository.GetAllCostAsync(request.ForecastCode, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<ForecastCostDto>>()
            {
                Data = model
            };
        }
        #endregion
    }
    #endregion

}
