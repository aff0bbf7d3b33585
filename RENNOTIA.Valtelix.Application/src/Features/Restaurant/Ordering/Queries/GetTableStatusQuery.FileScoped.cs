/*
 * Fetches the status of one table by its code from the ordering repository and returns it as a
 * TableStatusDto inside a response. No check or translation is applied on the way.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetTableStatusQuery : IRequest<BaseCommandResponse<TableStatusDto>>
{
	public short TableCode { get; set; }
}

internal sealed class GetTableStatusQueryHandler : IRequestHandler<GetTableStatusQuery, BaseCommandResponse<TableStatusDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetTableStatusQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
	}
	/// <summary>
	/// The table status object is returned exactly as the repository builds it.
	/// </summary>
	public async Task<BaseCommandResponse<TableStatusDto>> Handle(GetTableStatusQuery request, CancellationToken cancellationToken)
	{
		var tableStatus = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetTableStatusAsync(request.TableCode);

		// Only Data is filled. A table with no status is passed back as whatever the repository
		// returns.
		return new BaseCommandResponse<TableStatusDto>
		{
			Data = tableStatus
		};
	}
}
