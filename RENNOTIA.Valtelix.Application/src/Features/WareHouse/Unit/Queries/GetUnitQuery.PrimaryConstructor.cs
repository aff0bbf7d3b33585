/*
 * Fetches one unit by Code from the repository and wraps it in a response. No message is set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetUnitQuery : IRequest<BaseCommandResponse<UnitDto>>
{
	public long Code { get; set; }
}

internal sealed class GetUnitQueryHandler(
	IUnitOfWorkContext unitOfWorkContext)
	: IRequestHandler<GetUnitQuery, BaseCommandResponse<UnitDto>>
{
	public async Task<BaseCommandResponse<UnitDto>> Handle(GetUnitQuery request, CancellationToken cancellationToken)
	{
		// Whatever GetAsync returns is placed in Data without any check.
		var result = await unitOfWorkContext.GetUnitOfWork().UnitRepository.GetAsync(request.Code);
		return new BaseCommandResponse<UnitDto> { Data = result };
	}
}
