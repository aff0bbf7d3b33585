/*
 * Request for a result set of forecasts, with FilterModel's filtering, sorting and paging plus
 * optional remaining, product and product property filters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;


public class GetAllForecastQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ForecastDto>>>
{
    public bool? HasRemained { get; set; }

    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}
