/*
 * Returns the role limits of the logged-in user. The user code is taken from
 * ITokenHelper.LoginInfo rather than from the request, and the repository result is passed through
 * in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

internal sealed class GetRoleLimitsQueryHandler : IRequestHandler<GetRoleLimitsQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITokenHelper _tokenHelper;

    public GetRoleLimitsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleLimitsQuery request, CancellationToken cancellationToken)
    {
        // The request's fields are never read, so the result depends only on the current login.
        var db = _unitOfWorkContext.GetUnitOfWork();

        // An unconvertible user code becomes -1 instead of throwing, so a bad token yields limits
        // for code -1.
        var res = await db.RoleRepository.GetLimitsAsync(_tokenHelper.LoginInfo.UserCode.ToInt(-1));

        // There is no try/catch, so a repository failure, or a null LoginInfo, reaches the caller
        // as an exception rather than as an error response.
        return new BaseCommandResponse<IEnumerable<RoleLimitDto>>
        {
            Data = res,
        };
    }
}
