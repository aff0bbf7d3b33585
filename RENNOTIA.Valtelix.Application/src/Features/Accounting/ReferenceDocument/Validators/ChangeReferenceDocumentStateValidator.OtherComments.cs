/*
 * Fails a state change request whose Codes is null or empty, reporting the translated "no document
 * selected for operation" message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Validators;

public class ChangeReferenceDocumentStateValidator : AbstractValidator<ChangeReferenceDocumentStateCommand>
{
    public ChangeReferenceDocumentStateValidator(ITranslate translate)
    {
        RuleFor(c => c.Codes).NotEmpty().WithMessage(translate.NoDocumentSelectedForOperation);
    }
}
