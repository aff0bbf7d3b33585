/*
 * Returns the highest document number the repository reports for the note flag in IsNote, wrapped
 * in a response with only Data set.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentNumberQuery : IRequest<BaseCommandResponse<long>>
{
	public bool IsNote { get; set; }
}

internal sealed class GetMaxDocumentNumberQueryHandler : IRequestHandler<GetMaxDocumentNumberQuery, BaseCommandResponse<long>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetMaxDocumentNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentNumberQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// The value is passed through unchanged and no increment is applied here, so a caller that
		// wants the next number must add to it itself.
		long maxNumberAsync = await unitOfWork.DocumentRepository.GetMaxNumberAsync(request.IsNote);
		return new BaseCommandResponse<long>
		{
			Data = maxNumberAsync
		};
	}
}
