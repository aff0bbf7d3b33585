/*
 * Shared rules for capitalist-type input: Name must be non-empty and at most 255 characters, and
 * each failure has its own translated message. The create validator reuses these rules through
 * Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

internal sealed class CapitalistTypeCommandValidator : AbstractValidator<CapitalistTypeParamDto>
{
    public CapitalistTypeCommandValidator(ITranslate translate)
    {
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("عنوان نوع تنخواه دار وارد نشده است"))
            .MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان نوع تنخواه دار بیشتر از حد مجاز است"));

    }
}
