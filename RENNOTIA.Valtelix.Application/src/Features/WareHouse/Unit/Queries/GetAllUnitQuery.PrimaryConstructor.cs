/*
 * Returns a paged list of units. The request's Filter, Sort and PageNo are passed straight to the
 * repository's GetAllAsync, and its ResultSet is wrapped in a response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetAllUnitQuery : FilterModel,
	IRequest<BaseCommandResponse<ResultSet<UnitDto>>>;

internal sealed class GetAllUnitQueryHandler(
	IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetAllUnitQuery, BaseCommandResponse<ResultSet<UnitDto>>>
{
	public async Task<BaseCommandResponse<ResultSet<UnitDto>>> Handle(GetAllUnitQuery request,
		CancellationToken cancellationToken)
	{
		// No defaults are applied here. Empty Filter or Sort values reach the repository exactly
		// as sent.
		var result =
			await unitOfWorkContext.GetUnitOfWork().UnitRepository.GetAllAsync(request.Filter, request.Sort,
				request.PageNo);
		return new BaseCommandResponse<ResultSet<UnitDto>> { Data = result };
	}
}
