/*
 * Lists the cost lines of one forecast. The forecast code, together with the filter, sort and page
 * number inherited from FilterModel, is handed straight to the repository, and its result set is
 * wrapped in a response unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

public class GetAllForecastCostQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    /// <summary>
    /// Code of the forecast whose cost lines are returned.
    /// </summary>
    public long ForecastCode { get; set; }
}

internal sealed class GetAllForecastCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllForecastCostQuery, BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ForecastCostDto>>> Handle(GetAllForecastCostQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().ForecastRepository
            .GetAllCostAsync(request.ForecastCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<ForecastCostDto>>
        {
            Data = result
        };
    }
}
