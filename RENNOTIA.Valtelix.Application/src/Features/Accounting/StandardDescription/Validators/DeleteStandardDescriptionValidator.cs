/*
 * FluentValidation rules for the delete standard-description command, which check only that a
 * usable code was supplied.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators;

public class DeleteStandardDescriptionValidator : AbstractValidator<DeleteStandardDescriptionCommand>
{
    public DeleteStandardDescriptionValidator(ITranslate translate)
    {
        // The check is strictly greater than zero, so a code of 0 or any negative code fails. The
        // message is translated once, when the validator is constructed.
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد شرح استاندارد وارد نشده است"));
    }
}
