/*
 * Rejects a treaty-row delete command unless its Code is greater than zero, and reports a
 * translated message when the Code is 0 or negative.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators
{
    public class DeleteTreatyRowValidator : AbstractValidator<DeleteTreatyRowCommand>
    {
        public DeleteTreatyRowValidator(ITranslate translate)
        {
            RuleFor(c => c.Code)
                .GreaterThan(0).WithMessage(translate.GetValue("کد ردیف پیمان وارد نشده"));
        }
    }
}
