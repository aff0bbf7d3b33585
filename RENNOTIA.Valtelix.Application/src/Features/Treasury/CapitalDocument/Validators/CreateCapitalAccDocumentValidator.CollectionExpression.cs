/*
 * Validates creating an accounting document from a capital document. The serial must be non-empty.
 * An async rule then loads the document by serial through the repository and requires that it
 * exists, is confirmed and has no accounting document number yet.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Validators;
public class CreateCapitalAccDocumentValidator:AbstractValidator<CreateCapitalAccDocumentCommand>
{
    public CreateCapitalAccDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork= unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.Serial)
            .NotEmpty()
            .WithMessage(translate.GetValue("سریال سند تنخواه وارد نشده است"))
            .CustomAsync(async (serial, context, token) =>
            {
                // The collection expression wraps the single serial so the list-based lookup can
                // be reused. Only the first match is examined.
                var documents = await unitOfWork.CapitalDocumentRepository.GetAllLiteAsync([serial]);
                if (!documents.Any())
                {
                    context.AddFailure(string.Format(translate.GetValue("سند تنخواه با سریال {0} وجود ندارد"), serial));
                    // Returning here skips the later checks, since there is no document to
                    // inspect.
                    return;
                }
                var document = documents.First();
                // The two checks are independent, so an unconfirmed document that already has an
                // accounting number gets two failures.
                if (!document.IsConfirmed)
                    context.AddFailure(string.Format(translate.Format_FundDocumentNumber_NotConfirm_InsertAccDocumentImpossible, serial));
                if (document.AccDocumentNumber.HasValue)
                    context.AddFailure(string.Format(translate.Format_FundDocumentNumber_HaseAccountDocument, serial));
            });
    }
}
