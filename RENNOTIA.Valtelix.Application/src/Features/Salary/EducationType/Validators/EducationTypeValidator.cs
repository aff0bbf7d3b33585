/*
 * Holds the rules shared by the create and update validators, which pull them in through Include:
 * Name is required and may have at most 500 characters, and TaxEquivalentCode is required.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Validators;

public class EducationTypeValidator : AbstractValidator<EducationTypeParamDto>
{
    public EducationTypeValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty()
            .WithMessage(translate.GetValue("نام تحصیلات وارد نشده است"))
            .MaximumLength(500)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام تحصیلات بیش از حد مجاز است"));
        
        // NotEmpty rejects null, empty and default values.
        RuleFor(c => c.TaxEquivalentCode).NotEmpty()
            .WithMessage(translate.GetValue("کد معادل مالیاتی تحصیلات وارد نشده است"));
    }
}
