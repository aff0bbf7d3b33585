/*
 * Lists the forecasts of the logged-in user's current fiscal year. The list is narrowed by the
 * request's HasRemained, product and product property values along with the generic filter, sort
 * and page. Local-date fields are filled in before the page is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries
{

    #region ResultObject
    #endregion

    #region GetAllForecastQueryHandler
    sealed class GetAllForecastQueryHandler : IRequestHandler<GetAllForecastQuery, BaseCommandResponse<ResultSet<ForecastDto>>>
    {
        #region members & constructor
        private readonly IUnitOfWorkContext unitOfWorkContext;
        private readonly ITokenHelper tokenHelper;
        public GetAllForecastQueryHandler(IUnitOfWorkContext unitOfWorkContext,ITokenHelper tokenHelper)
        {
            this.unitOfWorkContext = unitOfWorkContext;
            this.tokenHelper = tokenHelper;
        }
        #endregion

        #region Handle
        public async Task<BaseCommandResponse<ResultSet<ForecastDto>>> Handle(GetAllForecastQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The year comes from the login info, not from the request, so a caller cannot choose
            // it.
            var fiscalYear =  tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

            var data = await unitOfWork.ForecastRepository.GetAllAsync(fiscalYear,request.HasRemained,request.ProductCode, request.ProductPropertyCode,
                request.Filter, request.Sort, request.PageNo);

            // Each model is changed in place; RegDateLocal and TrackingDateLocal come from
            // GetSystemDate and stay null when the source date is null.
            foreach (var model in data.Result)
            {
                model.RegDateLocal = model.RegDate?.GetSystemDate();
                model.TrackingDateLocal = model.TrackingDate?.GetSystemDate();
            }

            // The response data is the same ResultSet the repository returned, now with its local
            // dates set.
            return new BaseCommandResponse<ResultSet<ForecastDto>>()
            {
                Data = data
            };
        }
        #endregion
    }
    #endregion

}
