/*
 * Declares a request with no properties that is answered with a list of role limit rows, so
 * nothing in the request narrows the result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetRoleLimitsQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
}
