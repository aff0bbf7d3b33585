/*
 * Declares the validation rules for a cost or income type parameter object: the name must be
 * non-empty and at most 500 characters, and each failure message goes through the translator.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators
{
    public class CostIncomeTypeValidator : AbstractValidator<CostIncomeTypeParamDto>
    {
        public CostIncomeTypeValidator(ITranslate translate)
        {
            RuleFor(c => c.Name)
                .NotEmpty().WithMessage(translate.GetValue("نام هزینه یا درامد وارد نشده است"))
                .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام هزینه یا درامر بیش از حد مجاز است"));
        }
    }
}
