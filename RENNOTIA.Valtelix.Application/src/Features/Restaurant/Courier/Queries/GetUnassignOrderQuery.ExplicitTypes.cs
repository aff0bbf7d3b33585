/*
 * Lists the ordering codes that have no courier assigned, optionally limited by a start date and
 * an end date. The handler passes both dates straight to the courier repository and returns the
 * list of long codes in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;

public class GetUnassignOrderQuery : IRequest<BaseCommandResponse<List<long>>>
{
/// <summary>
/// Both bounds are nullable and are forwarded as given; nothing here checks that StartDate comes
/// before EndDate.
/// </summary>
public DateTime? StartDate { get; set; }
public DateTime? EndDate { get; set; }

}
internal sealed class GetUnassignOrderQueryHandler : IRequestHandler<GetUnassignOrderQuery, BaseCommandResponse<List<long>>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
	
	public GetUnassignOrderQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
		
	}

	public async Task<BaseCommandResponse<List<long>>> Handle(GetUnassignOrderQuery request, CancellationToken cancellationToken)
	{
		List<long> result = await _unitOfWorkContext.GetUnitOfWork().CourierRepository.GetUnassignedOrdersAsync(request.StartDate,request.EndDate);

		return new BaseCommandResponse<List<long>> { Data = result };
	}
}
