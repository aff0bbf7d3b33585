/*
 * Answers a courier-list request through MediatR. The handler takes the current unit of work from
 * the injected context, asks its courier repository for all couriers and wraps the result set
 * unchanged in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetAllCourierQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<CourierDto>>>
{
}
internal sealed class GetAllCourierQueryHandler : IRequestHandler<GetAllCourierQuery, BaseCommandResponse<ResultSet<CourierDto>>>
{
	private IUnitOfWorkContext _unitOfWorkContext;

	public GetAllCourierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;

	}

	public async Task<BaseCommandResponse<ResultSet<CourierDto>>> Handle(GetAllCourierQuery request, CancellationToken cancellationToken)
	{
		// The repository arguments are fixed, so the filter, sort and paging fields the request
		// inherits are not read here.
		ResultSet<CourierDto> result = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetAllAsync(null, null, -1);
		return new BaseCommandResponse<ResultSet<CourierDto>> { Data = result };
	}
}
