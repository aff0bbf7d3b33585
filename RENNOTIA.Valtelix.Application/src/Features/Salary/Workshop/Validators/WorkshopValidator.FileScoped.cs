/*
 * Declares the field rules for workshop data. The code's text form must be 8 to 10 characters
 * long, Name, CorrespondentCode and InsuranceSubsidiaryAccountCode must be non-empty, and several
 * text fields have length caps.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators;

public class WorkshopValidator : AbstractValidator<WorkshopParamDto>
{
    public WorkshopValidator(ITranslate translate)
    {
        RuleFor(c => c.Code).Custom((code, context) =>
        {
            // Length is measured on the code's string form, so 12345678 (8 characters) passes,
            // while 1234567 (7) or 12345678901 (11) fails.
            if (code.ToString().Length < 8 || code.ToString().Length > 10)
                context.AddFailure(translate.GetValue("کد کارگاه را درست وارد نمایید"));
        });
        // MaximumLength passes a null or empty value, so an empty name is reported only by
        // NotEmpty.
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("نام کارگاه وارد نشده است"))
            .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام کارگاه بیش از حد مجاز است"));
        RuleFor(c => c.CorrespondentCode)
            .NotEmpty().WithMessage(translate.GetValue("مسئول کارگاه درست وارد نشده است"));
        RuleFor(c => c.InsuranceSubsidiaryAccountCode)
            .NotEmpty().WithMessage(translate.GetValue("حساب معین شرکت بیمه درست وارد نشده است"));
        // Tel, Address, InsuranceBranchCode and Summary may be empty. They are only capped at 50,
        // 500, 50 and 50 characters respectively.
        RuleFor(c => c.Tel)
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تلفن بیش از حد مجاز است"));
        RuleFor(c => c.Address)
            .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای ادرس بیش از حد مجاز است"));
        RuleFor(c => c.InsuranceBranchCode)
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای کد شعبه تامین اجتماعی بیش از حد مجاز است"));
        RuleFor(c => c.Summary)
            .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیش از حد مجاز است"));
    }
}
