/*
 * Returns the dashboard role limits for the user code carried in the request, passing the
 * repository's sequence through in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

internal sealed class GetDashboardRoleLimitsQueryHandler : IRequestHandler<GetDashboardRoleLimitsQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetDashboardRoleLimitsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// The result is passed straight through; an empty sequence means no limits were found.
    /// </summary>
    public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetDashboardRoleLimitsQuery request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();

        // The user code is taken from the request as given, while the role-limits handler takes it
        // from the login token. The cancellation token is not passed on, and there is no
        // try/catch, so repository failures propagate.
        var res = await db.RoleRepository.GetDashboardLimitsAsync(request.UserCode);

        return new BaseCommandResponse<IEnumerable<RoleLimitDto>>
        {
            Data = res,
        };
    }
}
