/*
 * Holds the treaty-row rules shared by create and update: Code must be above zero, and Name must
 * be non-empty and no longer than 50 characters.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators;

public class TreatyRowValidator : AbstractValidator<TreatyRowParamDto>
{
    public TreatyRowValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(c => c.Code).GreaterThan(0).WithMessage(translate.GetValue("کد ردیف پیمان وارد نشده است"));
        // Each WithMessage applies to the rule just before it, so NotEmpty and MaximumLength(50)
        // report separate messages; a 51-character name fails only the length rule.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.ShoppingCenterCodeNotEnteredCorrectly).MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام ردیف پیمان بیش از حد مجاز است"));

    }
}
