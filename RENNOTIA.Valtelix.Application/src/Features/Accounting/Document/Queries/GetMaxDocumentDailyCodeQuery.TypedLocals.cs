/*
 * Returns the largest daily code for one day and the note flag in IsNote. It converts the local
 * date to a system date and passes that date to the document repository.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public sealed class GetMaxDocumentDailyCodeQuery : IRequest<BaseCommandResponse<long>>
{
	public bool IsNote { get; set; }

	public string DateLocal { get; set; }
}

internal sealed class GetMaxDocumentDailyCodeQueryHandler : IRequestHandler<GetMaxDocumentDailyCodeQuery, BaseCommandResponse<long>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	public GetMaxDocumentDailyCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
	{
		this._unitOfWorkContext = unitOfWorkContext;
	}

	public async Task<BaseCommandResponse<long>> Handle(GetMaxDocumentDailyCodeQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// DateLocal must convert to a date: if GetSystemDate yields null, reading .Value throws
		// InvalidOperationException before the repository is called.
		long maxDailyCodeAsync = await unitOfWork.DocumentRepository.GetMaxDailyCodeAsync(request.IsNote, request.DateLocal.GetSystemDate().Value);
		return new BaseCommandResponse<long>
		{
			Data = maxDailyCodeAsync
		};
	}
}
