/*
 * Rejects a state change whose Codes list is missing or empty, giving the translated
 * no-document-selected message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;
public class ChangeReferenceDocumentStateValidator : AbstractValidator<ChangeReferenceDocumentStateCommand>
{
    public ChangeReferenceDocumentStateValidator(ITranslate translate)
    {
        // NotEmpty fails for both a null and an empty sequence.
        RuleFor(c => c.Codes)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForOperation);
    }
}
