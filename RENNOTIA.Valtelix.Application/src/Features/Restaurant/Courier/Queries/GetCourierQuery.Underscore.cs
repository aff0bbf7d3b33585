/*
 * Fetches one courier by its short code. The handler passes the request's code straight to the
 * courier repository and wraps whatever DTO comes back in a command response without further
 * checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetCourierQuery : IRequest<BaseCommandResponse<CourierDto>>
{
	/// <summary>
	/// The courier key is a short here, unlike the long correspondent codes that the other courier
	/// requests carry.
	/// </summary>
	public short Code { get; set; }
}
internal sealed class GetCourierQueryHandler : IRequestHandler<GetCourierQuery, BaseCommandResponse<CourierDto>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
	
	public GetCourierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
		
	}

	public async Task<BaseCommandResponse<CourierDto>> Handle(GetCourierQuery request, CancellationToken cancellationToken)
	{
		CourierDto dto = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetAsync(request.Code);

		return new BaseCommandResponse<CourierDto>() { Data = dto };
	}
}
