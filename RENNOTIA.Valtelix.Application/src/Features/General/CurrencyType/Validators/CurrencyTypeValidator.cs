/*
 * Holds the shared field rules for currency type parameters, which the create validator pulls in
 * through Include. The name must be non-empty and at most 200 characters, and the summary at most
 * 500, each with a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType.Params;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Validators;

public class CurrencyTypeValidator : AbstractValidator<CurrencyTypeParamDto>
{
    public CurrencyTypeValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان نوع ارز وارد نشده")).MaximumLength(200).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان نوع ارز بیش از حد مجاز است"));
        RuleFor(c => c.Summary).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات ارز بیش از حد مجاز است"));
    }
}
