/*
 * Shared rules for InsuranceJobCommandDto, included by the create validator: Name must be
 * non-empty and at most 500 characters, and InsuranceCode must be non-empty, each failure with a
 * translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

internal sealed class InsuranceJobCommandValidator : AbstractValidator<InsuranceJobCommandDto>
{
    public InsuranceJobCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام شغل بیمه وارد نشده است"))
            .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام شغل بیمه بیش از حد مجاز است"));

        RuleFor(c => c.InsuranceCode).NotEmpty().WithMessage(translate.GetValue("کد بیمه درست وارد نشده است"));
    }
}
