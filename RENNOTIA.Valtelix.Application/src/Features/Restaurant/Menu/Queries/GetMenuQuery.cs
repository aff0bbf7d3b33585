/*
 * Returns one menu together with its categories, chosen by a short code. The handler reads it
 * straight from the menu repository and wraps it in a response without any further shaping.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

[Cached(3600)]
public class GetMenuQuery : IRequest<BaseCommandResponse<MenuDto>>
{
	public short Code { get; set; }
}

internal sealed class GetMenuQueryHandler : IRequestHandler<GetMenuQuery, BaseCommandResponse<MenuDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetMenuQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<MenuDto>> Handle(GetMenuQuery request, CancellationToken cancellationToken)
	{
		// Nothing is checked or changed here: whatever the repository returns for the code, null
		// included, is placed in Data as it is.
		var menu = await _unitOfWorkContext.GetUnitOfWork().MenuRepository.GetMenuIncludeCategoryAsync(request.Code);
		return new BaseCommandResponse<MenuDto>() { Data = menu };
	}
}
