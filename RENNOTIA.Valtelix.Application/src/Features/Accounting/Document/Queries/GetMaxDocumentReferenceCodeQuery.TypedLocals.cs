/*
 * Returns the highest reference code the repository reports for the note flag in IsNote, wrapped
 * in a response with only Data set.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentReferenceCodeQuery : IRequest<BaseCommandResponse<long>>
{
	public bool IsNote { get; set; }
}

internal sealed class GetMaxDocumentReferenceCodeQueryHandler : IRequestHandler<GetMaxDocumentReferenceCodeQuery, BaseCommandResponse<long>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetMaxDocumentReferenceCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentReferenceCodeQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// Same shape as the max-number query, but it reads GetMaxReferenceCodeAsync, and the
		// result is returned as is, with no message and no increment.
		long maxReferenceCodeAsync = await unitOfWork.DocumentRepository.GetMaxReferenceCodeAsync(request.IsNote);
		return new BaseCommandResponse<long>
		{
			Data = maxReferenceCodeAsync
		};
	}
}
