using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

/// <summary>
/// All four filters are nullable, so any combination of them may be left unset.
/// </summary>
public class CheckRoleGeneralLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string? Key { get; set; }
    public int? UserCode { get; set; }
    public string? FormName { get; set; }
    public int? TypeCode { get; set; }
}

internal sealed class CheckRoleGeneralLimitQueryHandler : IRequestHandler<CheckRoleGeneralLimitQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public CheckRoleGeneralLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Data is true when the user may do what Key names, that is when none of the user's roles
    /// holds a limit row for it. Without a user code the logged-in user is checked; the logged-in
    /// admin user has no limits, as with the menu.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(CheckRoleGeneralLimitQuery request, CancellationToken cancellationToken)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        var userCode = request.UserCode ?? loginInfo.UserCode;

        if (userCode == loginInfo.UserCode && loginInfo.IsAdminUser)
        {
            return new BaseCommandResponse<bool>()
            {
                Data = true,
            };
        }

        // An empty form name and a null or zero type are widened by the repository to the
        // general access form and type 4.
        var result = await _unitOfWorkContext.GetUnitOfWork().RoleRepository
            .CheckGeneralLimitAsync(userCode, request.Key!, request.FormName, request.TypeCode);

        return new BaseCommandResponse<bool>()
        {
            Data = result,
        };
    }
}
