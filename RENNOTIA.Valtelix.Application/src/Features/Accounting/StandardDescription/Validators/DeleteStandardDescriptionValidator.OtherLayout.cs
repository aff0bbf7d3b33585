/*
 * Rejects a delete-standard-description command whose Code is not positive, reporting a message
 * looked up through the translate helper.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Queries;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Validators
{
    public class DeleteStandardDescriptionValidator : AbstractValidator<DeleteStandardDescriptionCommand>
    {
        public DeleteStandardDescriptionValidator(ITranslate translate)
        {
            // GreaterThan(0) makes a Code of 0, the value an omitted field gets, fail; the message
            // is looked up once, when the validator is constructed.
            RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد شرح استاندارد وارد نشده است"));

        }
    }
}
