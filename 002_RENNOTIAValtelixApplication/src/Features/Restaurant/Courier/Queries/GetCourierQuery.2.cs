using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;
/// <summary>
/// Returns the repository result for the code, with no not-found message; Data can be null.
/// </summary>
internal sealed partial class GetCourierQueryHandler : IRequestHandler<GetCourierQuery, BaseCommandResponse<CourierDto>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
}
