/*
 * Asks the ordering repository how many orderings a table has and wraps the byte count in a
 * response. The counting rule lives entirely in the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetTableOrderingCountQuery : IRequest<BaseCommandResponse<byte>>
{
    public short TableCode { get; set; }

}

internal sealed class GetTableOrderingCountQueryHandler : IRequestHandler<GetTableOrderingCountQuery, BaseCommandResponse<byte>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetTableOrderingCountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		_unitOfWorkContext = unitOfWorkContext;
	}
	public async Task<BaseCommandResponse<byte>> Handle(GetTableOrderingCountQuery request, CancellationToken cancellationToken)
	{
		// The count is typed as byte, so the repository result is limited to 0–255.
		var count = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.GetTableOrderingCount(request.TableCode);

		// Only Data is set. No message is attached to this response.
		return new BaseCommandResponse<byte>
		{
			Data = count
		};
	}
}
