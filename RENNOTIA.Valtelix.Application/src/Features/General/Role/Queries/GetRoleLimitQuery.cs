/*
 * Declares a request that carries an item name and expects a list of role limit rows in its
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetRoleLimitQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	public string ItemName { get; set; }
}
