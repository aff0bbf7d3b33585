/*
 * Fetches the form button limits for a given user code from the role repository and returns them
 * as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetRoleFormButtonLimitsQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	public int UserCode { get; set; }
}

internal sealed class GetRoleFormButtonLimitsQueryHandler : IRequestHandler<GetRoleFormButtonLimitsQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;


	public GetRoleFormButtonLimitsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleFormButtonLimitsQuery request, CancellationToken cancellationToken)
	{
		// Unlike the role check queries, there is no admin shortcut and no fallback to the
		// logged-in user. The code sent in the request, zero included, is used as is.
		var result = await
		_unitOfWorkContext.GetUnitOfWork().RoleRepository.GetFormButtonLimitsAsync(request.UserCode);

		return new BaseCommandResponse<IEnumerable<RoleLimitDto>>()
		{
			Data = result,
		};
	}
}
