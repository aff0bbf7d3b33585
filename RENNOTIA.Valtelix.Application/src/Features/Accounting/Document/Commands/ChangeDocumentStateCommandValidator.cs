/*
 * Validates a document state change before the handler runs. Numbers must be non-empty, and every
 * number must be in the state named by FromState, each checked by a repository query. Leaving the
 * definitive state also fails when any of the numbers is referenced by other documents. Converting
 * to Note fails when any number was issued by another system.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
public sealed class ChangeDocumentStateCommandValidator : AbstractValidator<ChangeDocumentStateCommand>
{
    public ChangeDocumentStateCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        // The unit of work and the token's fiscal year are captured once at construction and
        // reused by every async rule below.
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        RuleFor(c => c.Numbers)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForConversion);

        // These When blocks are independent rules, so they are evaluated whatever the NotEmpty
        // result is.
        When(c => c.FromState == DocumentState.Note, () =>
        {
            RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.DocumentRepository.IsInNoteStateAsync(c.Numbers))
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInNoteStatus);
                }
            });
        });

        When(c => c.FromState == DocumentState.Temp, () =>
        {
            RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.DocumentRepository.IsInTempStateAsync(c.Numbers))
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInTemporaryStatus);
                }
            });
        });

        When(c => c.FromState == DocumentState.Certain, () =>
        {
            RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                if (!await unitOfWork.DocumentRepository.IsInCertainStateAsync(c.Numbers))
                {
                    context.AddFailure(translate.NotAllSelectedDocumentsAreInDefinitiveStatus);
                }

                // Runs even when the state check above failed, so both failures can be reported
                // together; the count is placed into the message's {0} slot.
                long referenceCount = await unitOfWork.DocumentRepository.GetReferencedDocumentCountAsync(fiscalYear, c.Numbers);
                if (referenceCount > 0)
                {
                    context.AddFailure(string.Format(translate.Format_NumberOf_DocumentsUsedInReferenceDocuments_ReturnOfDefinitiveImpossible, referenceCount));
                }
            });
        });

        When(c => c.ToState == DocumentState.Note, () =>
        {
            RuleFor(c => c)
            .CustomAsync(async (c, context, token) =>
            {
                // Uses the token's fiscal year, like the reference count above.
                if (await unitOfWork.DocumentRepository.IsExistsFromOtherSystemAsync(fiscalYear, c.Numbers))
                {
                    context.AddFailure(translate.ImpossibleConvertDocumentFromSystemsOtherThanAccountingToNote);
                }
            });
        });
    }
}
