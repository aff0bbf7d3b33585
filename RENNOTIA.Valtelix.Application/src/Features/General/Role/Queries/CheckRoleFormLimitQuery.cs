using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

/// <summary>
/// Carries only the form id to check. FormId is nullable, so callers may leave it unset.
/// </summary>
public class CheckRoleFormLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string? FormId { get; set; }
}

internal sealed class CheckRoleFormLimitQueryHandler : IRequestHandler<CheckRoleFormLimitQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public CheckRoleFormLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Data is true when the logged-in user may open the form FormId names, that is when none of
    /// the user's roles holds a whole-form limit row for it; the admin user has no limits.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(CheckRoleFormLimitQuery request, CancellationToken cancellationToken)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        if (loginInfo.IsAdminUser)
        {
            return new BaseCommandResponse<bool>()
            {
                Data = true,
            };
        }

        var result = await _unitOfWorkContext.GetUnitOfWork().RoleRepository
            .CheckFormLimitAsync(loginInfo.UserCode, request.FormId ?? string.Empty);

        return new BaseCommandResponse<bool>()
        {
            Data = result,
        };
    }
}
