/*
 * Rejects a confirmation command whose Codes list is null or has no elements, using the translated
 * no-document-selected message. No other field is checked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.ReferenceDocument.Commands;

public sealed class ConfirmReferenceDocumentValidator : AbstractValidator<ConfirmReferenceDocumentCommand>
{
    public ConfirmReferenceDocumentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        RuleFor(c => c.Codes)
            .NotEmpty()
            .WithMessage(translate.NoDocumentSelectedForOperation);

    }
}
