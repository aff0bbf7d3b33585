using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

/// <summary>
/// Has no parameters, because the user is always the logged-in one.
/// </summary>
public class GetRoleLimitsQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
}

internal sealed class GetRoleLimitsQueryHandler : IRequestHandler<GetRoleLimitsQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly ITokenHelper _tokenHelper;
	
	public GetRoleLimitsQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleLimitsQuery request, CancellationToken cancellationToken)
	{
		// Uses the single-argument GetLimitsAsync, which returns the logged-in user's limits with
		// no item filter.
		var result = await
		_unitOfWorkContext.GetUnitOfWork().RoleRepository.GetLimitsAsync(_tokenHelper.LoginInfo.UserCode.ToInt());

		return new BaseCommandResponse<IEnumerable<RoleLimitDto>>()
		{
			Data = result,
		};
	}
}
