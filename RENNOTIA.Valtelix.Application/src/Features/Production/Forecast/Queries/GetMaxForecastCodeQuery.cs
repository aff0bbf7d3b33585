/*
 * A request with no input data whose response carries a single long value.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;


namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries
{
    public class GetMaxForecastCodeQuery : IRequest<BaseCommandResponse<long>>
    {
        #region Data
        #endregion
	}
}
