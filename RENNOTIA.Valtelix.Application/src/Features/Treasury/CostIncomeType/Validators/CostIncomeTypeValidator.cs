/*
 * Holds the Name rules shared by the create and update validators, which pull them in with
 * Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Validators;

public class CostIncomeTypeValidator : AbstractValidator<CostIncomeTypeParamDto>
{
    public CostIncomeTypeValidator(ITranslate translate)
    {
        // Name must be non-empty and at most 500 characters. Each WithMessage sets the text for
        // the rule just before it, and both texts are translated once, when the validator is
        // built.
        RuleFor(c => c.Name).NotEmpty()
            .WithMessage(translate.GetValue("نام هزینه یا درامد وارد نشده است"))
            .MaximumLength(500).
            WithMessage(
                translate.GetValue("تعداد کاراکترهای وارد شده برای نام هزینه یا درامر بیش از حد مجاز است"));
    }
    
}
