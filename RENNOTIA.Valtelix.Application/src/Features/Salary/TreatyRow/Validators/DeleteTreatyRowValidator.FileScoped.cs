/*
 * Rejects a treaty-row delete command whose Code is zero or negative, reporting a translated
 * message; no other field is checked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators;

public class DeleteTreatyRowValidator : AbstractValidator<DeleteTreatyRowCommand>
{
    public DeleteTreatyRowValidator(ITranslate translate)
    {
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد ردیف پیمان وارد نشده"));
    }
}
