/*
 * Validates a finalize request. The end date must be present, ten characters long and convertible
 * to a system date, and at least one unfinalized document must fall in the range. Temporary
 * documents are refused unless AutoCertain is set, and any note document in the range blocks
 * finalizing. The temporary-document and note checks both run, so one request can report both
 * failures.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

public sealed class FinalizeDocumentCommandValidator : AbstractValidator<FinalizeDocumentCommand>
{
    public FinalizeDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Cascade stop skips the length check when the date is empty, so only one message is
        // reported for it.
        RuleFor(c => c.ToDateLocal)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("تاریخ انتهای بازه وارد نشده است")).Length(10)
            .WithMessage(translate.GetValue("تاریخ انتهای بازه درست وارد نشده"));
        RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                var toDate = c.ToDateLocal.GetSystemDate();
                if (toDate is null)
                {
                    context.AddFailure(translate.GetValue("تاریخ انتهای بازه درست وارد نشده"));
                    return;
                }

                var documents =
                    await unitOfWork.DocumentRepository.GetLiteListAsync(isFinalized: false,
                        toDate: toDate.Value);
                if (!documents.Any())
                {
                    context.AddFailure(translate.ThereIsNoDocumentForFinalizeInThisRangeDate);
                    return;
                }

                var temps = documents.Where(x => !x.IsCertained);
                // With AutoCertain set, temporary documents pass here because
                // FinalizeDocumentCommandHandler certifies them before finalizing; otherwise their
                // numbers are listed comma-separated in the failure.
                if (temps.Any() && c.AutoCertain.Not())
                {
                    var numbers = temps.Select(x => x.Number);
                    context.AddFailure(string.Format(translate.Format_DocumentsNumber_NotFinalized,
                        numbers.Join(",")));
                }

                if (await unitOfWork.DocumentRepository.IsNoteDocumentExistsAsync(toDate.Value))
                {
                    context.AddFailure(translate.ThereIsNoteDocumentInSelectedRange_FinalizeImpossible);
                }
            });
    }
}
