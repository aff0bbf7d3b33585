/*
 * Builds a summary of document states up to a cut-off date for the logged-in user's current fiscal
 * year. It loads the not-finalized and finalized lite lists and counts them in memory. It then
 * asks the repository for note counts and document counts from the earliest not-finalized date up
 * to the cut-off. For finalized documents it reports the lowest and highest numbers.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

public class GetDocumentStateSummaryQuery : IRequest<BaseCommandResponse<DocumentStateSummaryDto>>
{
	public string ToDateLocal { get; set; }
}

internal sealed class GetDocumentStateSummaryQueryHandler : IRequestHandler<GetDocumentStateSummaryQuery, BaseCommandResponse<DocumentStateSummaryDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	private readonly ITokenHelper _tokenHelper;

	public GetDocumentStateSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
	{
		this._unitOfWorkContext = unitOfWorkContext;
		this._tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<DocumentStateSummaryDto>> Handle(GetDocumentStateSummaryQuery request, CancellationToken cancellationToken)
	{
		IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// The cut-off comes from the request's local date and falls back to the login's EndSalMali
		// when that conversion yields null.
		DateTime? toDate = request.ToDateLocal.GetSystemDate() ?? _tokenHelper.LoginInfo.EndSalMali;
		short fiscalYear = TextExtensions.ToShort(_tokenHelper.LoginInfo.CurrentYear);
		var notFinalized = await unitOfWork.DocumentRepository.GetLiteListAsync(null, null, false, null);
		var finalized = await unitOfWork.DocumentRepository.GetLiteListAsync(null, null, true, null);
		// This count takes no date range, unlike allCountByDate below.
		long allCount = await unitOfWork.DocumentRepository.GetCountAsync(null, null, fiscalYear);
		int notFinalizedCount = notFinalized.Count();
		// With a null cut-off, the lifted <= comparison is false for every document, so the temp
		// and certained counts are both zero. Otherwise a document dated exactly at the cut-off
		// still counts.
		int tempCount = notFinalized.Count(x => (DateTime?)x.Date <= toDate && x.IsCertained.Not());
		int certainedCount = notFinalized.Count(x => (DateTime?)x.Date <= toDate && x.IsCertained);
		// Min on an empty sequence of non-nullable DateTime throws, so the cut-off date is used
		// when there is no not-finalized document.
		DateTime minDate = (notFinalized.Any().Not() ? (toDate ?? DateTime.Today) : notFinalized.Min(x => x.Date));
		long noteCount = await unitOfWork.DocumentRepository.GetNoteCountAsync(minDate, toDate);
		long allCountByDate = await unitOfWork.DocumentRepository.GetCountAsync(minDate, toDate, fiscalYear);
		return new BaseCommandResponse<DocumentStateSummaryDto>
		{
			Data = new DocumentStateSummaryDto
			{
				AllCount = allCount,
				NotFinalizedCount = notFinalizedCount,
				TempCount = tempCount,
				CertainedCount = certainedCount,
				NoteCount = noteCount,
				AllCountByDate = allCountByDate,
				MinNotFinalizedDateLocal = minDate.GetSystemDate(),
				FinalizedCount = finalized.Count(),
				FinalizedFromNumber = (finalized.Any().Not() ? 0 : finalized.Min(x => x.Number)),
				FinalizedToNumber = (finalized.Any().Not() ? 0 : finalized.Max(x => x.Number))
			}
		};
	}
}
