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

    public string? FromHour { get; set; }

    public string? ToHour { get; set; }
}
internal sealed partial class GetAllCourierTransportQueryHandler : IRequestHandler<GetAllCourierTransportQuery, BaseCommandResponse<ResultSet<CourierTransportDto>>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
}
