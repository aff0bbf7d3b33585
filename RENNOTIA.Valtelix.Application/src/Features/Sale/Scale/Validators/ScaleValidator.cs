/*
 * Shared field rules for the scale create and update commands, checked against ScaleCommandDto.
 */
using FluentValidation;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Validators;
public class ScaleValidator : AbstractValidator<ScaleCommandDto>
{
    public ScaleValidator(ITranslate translate)
    {
        // Number and Type must each be above zero, so the default 0 counts as not entered.
        RuleFor(c => c.Number)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("شماره ترازو وارد نشده است"));
        // Name must be non-empty and at most 50 characters. An empty name fails only the first
        // rule; a 51-character name fails only the length rule.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام ترازو وارد نشده است"))
            .MaximumLength(50)
            .WithMessage(translate.GetValue("تعداد کاراکترهای مجاز برای نام ترازو بیش از حد مجاز است"));
        RuleFor(c => c.Type)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("نوع ترازو وارد نشده است"));
        // Ip may be null or empty; only its length is limited, to 50.
        RuleFor(c => c.Ip)
            .MaximumLength(50)
            .WithMessage(translate.GetValue("تعداد کاراکترهای مجاز برای آی پی ترازو بیش از حد مجاز ست"));
    }
}
