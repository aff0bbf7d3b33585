/*
 * Fetches one customer by its long code. The handler looks the customer up through the
 * correspondent repository's GetCustomerByCode and wraps the DTO it returns in a command response
 * without checking it for null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;

public class GetCustomerQuery : IRequest<BaseCommandResponse<CustomerDto>>
{
	public long Code { get; set; }
}
internal sealed class GetCustomerQueryHandler : IRequestHandler<GetCustomerQuery, BaseCommandResponse<CustomerDto>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
	
	public GetCustomerQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
		
	}

	public async Task<BaseCommandResponse<CustomerDto>> Handle(GetCustomerQuery request, CancellationToken cancellationToken)
	{
		CustomerDto dto = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetCustomerByCode(request.Code);

		return new BaseCommandResponse<CustomerDto>() { Data = dto };
	}
}
