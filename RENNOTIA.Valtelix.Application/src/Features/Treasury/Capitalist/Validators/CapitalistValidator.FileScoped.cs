/*
 * Holds the field rules shared by capitalist commands. Name is required and may be at most 300
 * characters. The correspondent, subsidiary account and type codes must be positive. Summary may
 * be at most 512 characters, and the user list must not be empty. Every failure message goes
 * through ITranslate once, when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators;

public class CapitalistValidator : AbstractValidator<CapitalistParamDto>
{
    public CapitalistValidator(ITranslate translate)
    {
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("نام تنخواه دار درست وارد نشده است"))
            .MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شرح تنخواه دار بیشتر از حد مجاز است"));

        // GreaterThan(0) rejects both zero and negative codes; the same applies to the two code
        // rules below.
        RuleFor(c => c.CorrespondentCode)
            .GreaterThan(0).WithMessage(translate.GetValue("طرف حساب تنخواه دار درست وارد نشده است"));

        RuleFor(c => c.SubsidiaryAccountCode)
            .GreaterThan(0).WithMessage(translate.GetValue("حساب معین تنخواه دار درست وارد نشده است"));

        RuleFor(c => c.Summary)
            .MaximumLength(512).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات تنخواه دار بیشتر از حد مجاز است"));

        // NotEmpty on a collection fails for null and for zero items, so at least one allowed user
        // is required.
        RuleFor(c => c.Users)
            .NotEmpty().WithMessage(translate.GetValue("کاربران مجاز وارد نشده است"));

        RuleFor(c => c.TypeCode)
            .GreaterThan(0).WithMessage(translate.GetValue("نوع تنخواه دار وارد نشده است"));
    }

}
