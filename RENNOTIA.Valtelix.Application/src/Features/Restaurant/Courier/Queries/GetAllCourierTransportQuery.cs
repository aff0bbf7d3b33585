/*
 * Lists a courier's transports for MediatR callers. The handler passes the courier correspondent
 * code, the optional settle flag, the date and hour bounds and the inherited filter, sort and page
 * number to the courier repository in one call. It then walks the returned page and fills each
 * row's local date fields before wrapping the result set in a command response. Each request goes
 * to the repository again.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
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

    /// <summary>
    /// Hour bounds stay as strings here and go to the repository unparsed.
    /// </summary>
    public string? FromHour { get; set; }

    public string? ToHour { get; set; }
}
internal sealed class GetAllCourierTransportQueryHandler : IRequestHandler<GetAllCourierTransportQuery, BaseCommandResponse<ResultSet<CourierTransportDto>>>
{
	private IUnitOfWorkContext _unitOfWorkContext;

	public GetAllCourierTransportQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;

	}

	public async Task<BaseCommandResponse<ResultSet<CourierTransportDto>>> Handle(GetAllCourierTransportQuery request, CancellationToken cancellationToken)
	{
		ResultSet<CourierTransportDto> result = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetAllTransportsAsync(request.CourierCorrespondentCode,request.IsSettle,request.FromDate,request.ToDate,request.FromHour,request.ToHour ,request.Filter, request.Sort, request.PageNo);

        // Only the current page held in Result is touched; the loop expects the repository to
        // return a non-null list, since a foreach over null throws.
        foreach (var item in result.Result)
        {
            // The local fields are derived from the stored Date and DeliveryDate through the Utils
            // conversions, and the stored values are left as they are.
            item.DateLocal = item.Date.GetSystemDate();
            item.DeliveryDateLocal = item.DeliveryDate.GetSystemDateTime();

        }

        return new BaseCommandResponse<ResultSet<CourierTransportDto>> { Data = result };
	}
}
