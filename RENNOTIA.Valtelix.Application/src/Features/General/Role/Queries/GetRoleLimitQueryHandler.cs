/*
 * Handles GetRoleLimitQuery by reading limits for the logged-in user. The user code comes from the
 * token helper's login info, not from the request. It is sent together with the request's item
 * name to the role repository, and the returned sequence becomes the response data.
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

internal sealed class GetRoleLimitQueryHandler : IRequestHandler<GetRoleLimitQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private ITokenHelper _tokenHelper;

    public GetRoleLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleLimitQuery request, CancellationToken cancellationToken)
    {
        var db = _unitOfWorkContext.GetUnitOfWork();

        // ToInt(-1) converts the login user code to an int, with -1 given as the fallback
        // argument.
        var res = await db.RoleRepository.GetLimitsAsync(_tokenHelper.LoginInfo.UserCode.ToInt(-1), request.ItemName);

        return new BaseCommandResponse<IEnumerable<RoleLimitDto>>
        {
            Data = res,
        };
    }
}
