/*
 * Returns unit items for a combo list. The optional ProductCode, plus the Search and SelectedCode
 * values from the base DTO, are passed to the repository's GetItemsAsync, and its result is
 * wrapped unchanged.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetUnitItemsQuery : ComboItemParamDto,
	IRequest<BaseCommandResponse<ResultSet<UnitItemsDto>>>
{
	/// <summary>
	/// ProductCode is nullable, so a request without it still reaches GetItemsAsync, with null.
	/// </summary>
	public long? ProductCode { get; set; }
}

internal sealed class GetUnitItemsQueryHandler(
	IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetUnitItemsQuery, BaseCommandResponse<ResultSet<UnitItemsDto>>>
{
	public async Task<BaseCommandResponse<ResultSet<UnitItemsDto>>> Handle(GetUnitItemsQuery request,
		CancellationToken cancellationToken)
	{
		var result = await unitOfWorkContext.GetUnitOfWork().UnitRepository.GetItemsAsync(request.ProductCode,
			request.Search, request.SelectedCode);

		return new BaseCommandResponse<ResultSet<UnitItemsDto>> { Data = result };
	}
}
