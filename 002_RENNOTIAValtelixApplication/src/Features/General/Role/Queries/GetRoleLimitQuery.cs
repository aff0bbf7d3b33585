using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class GetRoleLimitQuery : IRequest<BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	/// <summary>
	/// Narrows the limits to one item. The user always comes from the login token, never from the
	/// request.
	/// </summary>
	public string ItemName { get; set; }
}

internal sealed class GetRoleLimitQueryHandler : IRequestHandler<GetRoleLimitQuery, BaseCommandResponse<IEnumerable<RoleLimitDto>>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly ITokenHelper _tokenHelper;

	public GetRoleLimitQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<IEnumerable<RoleLimitDto>>> Handle(GetRoleLimitQuery request, CancellationToken cancellationToken)
	{
		// Same GetLimitsAsync as GetRoleLimitsQuery, plus ItemName as a second argument. The user
		// code is converted with ToInt before the call.
		var result = await
		_unitOfWorkContext.GetUnitOfWork().RoleRepository.GetLimitsAsync(_tokenHelper.LoginInfo.UserCode.ToInt(), request.ItemName);

		return new BaseCommandResponse<IEnumerable<RoleLimitDto>>()
		{
			Data = result,
		};
	}
}
