/*
 * Fetches one forecast by its code as a ForecastLiteDto and wraps it in a BaseCommandResponse.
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
    /// Code identifies the forecast to read.
    /// </summary>
    public class GetForecastQuery : IRequest<BaseCommandResponse<ForecastLiteDto>>
    {
        #region Data
        public long Code { get; set; }
        #endregion
    }

    #region ResultObject
    #endregion

    #region GetForecastQueryHandler
    sealed class GetForecastQueryHandler : IRequestHandler<GetForecastQuery, BaseCommandResponse<ForecastLiteDto>>
    {
        #region members & constructor
        private readonly IUnitOfWorkContext unitOfWorkContext;
        public GetForecastQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }
        #endregion

        #region Handle
        public async Task<BaseCommandResponse<ForecastLiteDto>> Handle(GetForecastQuery request, CancellationToken cancellationToken)
        {
            // GetAsync can return null, as the delete validators check for; in that case Data is
            // null and this handler sets no error.
            var model = await unitOfWorkContext.GetUnitOfWork().ForecastRepository.GetAsync(request.Code);

           
            // No mapping or date conversion is applied, unlike the forecast list query, which
            // fills local-date fields.
            return new BaseCommandResponse<ForecastLiteDto>()
            {
                Data = model
            };
        }
        #endregion
    }
    #endregion
}
