/*
 * Fetches one forecast by its code through the forecast repository and returns it as response
 * data, without further checks or mapping.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

public class GetForecastQuery : IRequest<BaseCommandResponse<ForecastLiteDto>>
{
    public long Code { get; set; }
}

internal sealed class GetForecastQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetForecastQuery, BaseCommandResponse<ForecastLiteDto>>
{
    public async Task<BaseCommandResponse<ForecastLiteDto>> Handle(GetForecastQuery request, CancellationToken cancellationToken)
    {
        // Whatever GetAsync returns for the code is placed in Data as is, with no not-found
        // handling here.
        var result = await unitOfWorkContext.GetUnitOfWork().ForecastRepository
            .GetAsync(request.Code);

        return new BaseCommandResponse<ForecastLiteDto>
        {
            Data = result
        };
    }
}
