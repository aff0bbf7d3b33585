/*
 * Returns form button limits for a given user. The handler takes a unit of work, asks the role
 * repository for the limits of the request's user code, and wraps the sequence as response data.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetRoleFormButtonLimitsQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
    /// <summary>
    /// UserCode is a non-nullable int, so an omitted value arrives as 0 and is sent to the
    /// repository as 0.
    /// </summary>
    public int UserCode { get; set; }
}

internal sealed class GetRoleFormButtonLimitsQueryHandler : IRequestHandler<GetRoleFormButtonLimitsQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetRoleFormButtonLimitsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleFormButtonLimitsQuery request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();

        // Unlike GetRoleLimitQueryHandler, the user here comes from the request rather than from
        // the login token.
        var res = await db.RoleRepository.GetFormButtonLimitsAsync(request.UserCode);

        return new BaseCommandResponse<IEnumerable<RoleLimitDto>>
        {
            Data = res,
        };
    }
}
