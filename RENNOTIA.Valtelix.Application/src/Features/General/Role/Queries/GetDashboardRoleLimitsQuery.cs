/*
 * Declares a request that carries a user code and expects a list of role limit rows in response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetDashboardRoleLimitsQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	public int UserCode { get; set; }
}
