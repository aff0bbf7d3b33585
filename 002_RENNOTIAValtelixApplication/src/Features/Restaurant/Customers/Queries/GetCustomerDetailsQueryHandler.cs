using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Customer;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Customers.Queries;
/// <summary>
/// Returns whatever the repository gives for the code, with no not-found message, so Data can be
/// null when no customer matches.
/// </summary>
internal sealed partial class GetCustomerQueryHandler : IRequestHandler<GetCustomerQuery, BaseCommandResponse<CustomerDto>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
}
