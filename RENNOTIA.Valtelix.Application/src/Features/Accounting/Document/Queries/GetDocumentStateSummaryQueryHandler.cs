/*
 * Builds a summary of document states for the current login. It loads the not-finalized and
 * finalized document lists, the fiscal-year total, and then dated counts bounded by the earliest
 * not-finalized date and an end date. The end date comes from the request, or from the login info
 * when the request date does not convert.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using MediatR;
using Microsoft.Extensions.Configuration;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;

internal sealed class GetDocumentStateSummaryQueryHandler : IRequestHandler<GetDocumentStateSummaryQuery, BaseCommandResponse<DocumentStateSummaryDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    public GetDocumentStateSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<DocumentStateSummaryDto>> Handle(GetDocumentStateSummaryQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A request date that does not convert falls back to the EndSalMali value of the login
        // info.
        var toDate = request.ToDateLocal.GetSystemDate() ?? _tokenHelper.LoginInfo.EndSalMali;
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // These two list calls pass only the finalized flag, while the count calls also pass
        // fiscalYear.
        var notFinalized = await unitOfWork.DocumentRepository.GetLiteListAsync(isFinalized: false);
        var finalized = await unitOfWork.DocumentRepository.GetLiteListAsync(isFinalized: true);
        var allCount = await unitOfWork.DocumentRepository.GetCountAsync(fiscalYear: fiscalYear);

        var notFinalizedCount = notFinalized.Count();
        // Only not-finalized documents dated on or before toDate are split into temp and
        // certained. For example, 5 not-finalized documents, 2 of them later than toDate, give
        // NotFinalizedCount 5 while TempCount and CertainedCount together come to 3.
        var tempCount = notFinalized.Count(x => x.Date <= toDate && x.IsCertained.Not());
        var certainedCount = notFinalized.Count(x => x.Date <= toDate && x.IsCertained);
        // The earliest not-finalized date, or toDate when there is none, is the lower bound for both
        // the note count and the dated count.
        var minDate = notFinalized.Any() ? notFinalized.Min(x => x.Date) : toDate;
        // Both of these counts use the same range, from minDate to toDate.
        var noteCount = await unitOfWork.DocumentRepository.GetNoteCountAsync(minDate, toDate);
        var allCountByDate = await unitOfWork.DocumentRepository.GetCountAsync(minDate,toDate, fiscalYear);
        // FinalizedFromNumber and FinalizedToNumber fall back to 0 when nothing is finalized,
        // because Min and Max throw on an empty sequence.
        return new BaseCommandResponse<DocumentStateSummaryDto>()
        {
            Data = new DocumentStateSummaryDto()
            {
                AllCount = allCount,
                NotFinalizedCount = notFinalizedCount,
                TempCount = tempCount,
                CertainedCount = certainedCount,
                NoteCount = noteCount,
                AllCountByDate = allCountByDate,
                MinNotFinalizedDateLocal = minDate?.GetSystemDate(),
                FinalizedCount = finalized.Count(),
                FinalizedFromNumber = finalized.Any().Not() ? 0 : finalized.Min(x => x.Number),
                FinalizedToNumber = finalized.Any().Not() ? 0 : finalized.Max(x => x.Number),
            }
        };
    }
}
