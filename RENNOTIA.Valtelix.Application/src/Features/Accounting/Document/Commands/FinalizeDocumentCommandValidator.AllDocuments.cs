/*
 * Checks a request to finalize accounting documents up to an end date. One rule requires the local
 * date text to be present and ten characters long, stopping at its first failure. An async rule
 * then converts that date, loads documents up to it and adds a translated failure when there are
 * none, when uncertain ones exist without AutoCertain, or when a note document lies in the range.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands
{
    public sealed class FinalizeDocumentCommandValidator : AbstractValidator<FinalizeDocumentCommand>
    {
        public FinalizeDocumentCommandValidator(IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            // The unit of work is fetched once here and captured by the async rule below.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(c => c.ToDateLocal)
                .Cascade(CascadeMode.Stop)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ انتهای بازه وارد نشده است"))
                .Length(10)
                .WithMessage(translate.GetValue("تاریخ انتهای بازه درست وارد نشده"));
            RuleFor(f => f).CustomAsync(async (c, context, token) =>
            {
                var toDate = c.ToDateLocal.GetSystemDate();

                // Ten characters can still fail conversion, so this rule rechecks the date itself.
                if (toDate is null)
                {
                    context.AddFailure(translate.GetValue("تاریخ انتهای بازه درست وارد نشده"));
                    return;
                }

                var allDocuments = await unitOfWork.DocumentRepository
                    .GetLiteListAsync(toDate: toDate.Value);

                if (allDocuments.Any().Not())
                {
                    context.AddFailure(translate.ThereIsNoDocumentForFinalizeInThisRangeDate);
                    return;
                }

                var nonCertainDocuments = allDocuments.Where(x => !x.IsCertained);

                // No return after this failure, so the note-document check still runs and both
                // messages can be reported.
                if (nonCertainDocuments.Any() && c.AutoCertain.Not())
                {
                    var nonCertainedNumbers = nonCertainDocuments
                        .Select(x => x.Number);

                    // Numbers 12 and 15 become "12,15" in the formatted message.
                    context.AddFailure(string.Format(translate.Format_DocumentsNumber_NotFinalized, nonCertainedNumbers.Join(",")));
                }

                var isNoteDocumentExistsInSelectedRng = await unitOfWork.DocumentRepository
                    .IsNoteDocumentExistsAsync(toDate.Value);

                if (isNoteDocumentExistsInSelectedRng)
                {
                    context.AddFailure(translate.ThereIsNoteDocumentInSelectedRange_FinalizeImpossible);
                }
            });
        }
    }
}
