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
    /// <summary>
    /// Null means no filter on the remaining state; the same applies to the product codes.
    /// </summary>
    public bool? HasRemained { get; set; }

    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}

internal sealed class GetAllForecastQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    : IRequestHandler<GetAllForecastQuery, BaseCommandResponse<ResultSet<ForecastDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ForecastDto>>> Handle(GetAllForecastQuery request, CancellationToken cancellationToken)
    {
        var uow = unitOfWorkContext.GetUnitOfWork();

        // Listing is limited to the logged-in fiscal year, with -1 when the year cannot be
        // converted.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        var result = await uow.ForecastRepository.GetAllAsync(fiscalYear, request.HasRemained, request.ProductCode, request.ProductPropertyCode, request.Filter, request.Sort, request.PageNo);

        // محاسبه تاریخ به نوع تقویم وب سرویس
        foreach (var itm in result.Result!)
        {
            // Local dates are filled in after the query, so sorting and filtering use the stored
            // dates.
            itm.RegDateLocal = itm.RegDate?.GetSystemDate();
            itm.TrackingDateLocal = itm.TrackingDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ForecastDto>>
        {
            Data = result
        };
    }
}
