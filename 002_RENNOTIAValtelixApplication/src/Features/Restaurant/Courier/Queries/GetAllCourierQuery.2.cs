using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Courier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Queries;
/// <summary>
/// Returns all couriers in one call, passing null for two arguments and -1 as the third to the
/// repository.
/// </summary>
internal sealed partial class GetAllCourierQueryHandler : IRequestHandler<GetAllCourierQuery, BaseCommandResponse<ResultSet<CourierDto>>>
{
	private IUnitOfWorkContext _unitOfWorkContext;
}
