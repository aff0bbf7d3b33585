/*
 * Lists the transports of one courier correspondent. The handler forwards the query's
 * correspondent code, settle flag, date range and hour range, plus the inherited filter, sort and
 * page number, to the courier repository. It then fills the local date fields on each returned row
 * and wraps the ResultSet in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetAllCourierTransportQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CourierTransportDto>>>
{
    public long CourierCorrespondentCode { get; set; }
    public bool? IsSettle { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public string? FromHour { get; set; }
    public string? ToHour { get; set; }
}

internal sealed class GetAllCourierTransportQueryHandler : IRequestHandler<GetAllCourierTransportQuery, BaseCommandResponse<ResultSet<CourierTransportDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetAllCourierTransportQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CourierTransportDto>>> Handle(GetAllCourierTransportQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = await unitOfWork.CourierRepository.GetAllTransportsAsync(
            request.CourierCorrespondentCode,request.IsSettle,
            request.FromDate,request.ToDate,request.FromHour,request.ToHour,
            request.Filter, request.Sort, request.PageNo);
        
        // The loop edits the rows in result.Result in place, so the same DTOs that are sent back
        // carry DateLocal, set from Date via GetSystemDate, and DeliveryDateLocal, set from
        // DeliveryDate via GetSystemDateTime. An empty page leaves nothing to convert.
        foreach (var item in result.Result)
        {
            item.DateLocal = item.Date.GetSystemDate();
            item.DeliveryDateLocal = item.DeliveryDate.GetSystemDateTime();
        }
        return new BaseCommandResponse<ResultSet<CourierTransportDto>>() { Data = result };
    }
}
