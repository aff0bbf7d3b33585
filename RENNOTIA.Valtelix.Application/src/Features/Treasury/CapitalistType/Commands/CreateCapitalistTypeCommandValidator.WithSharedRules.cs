/*
 * Validates Capitalist type creation by including rules written against CapitalistTypeParamDto,
 * the base that the create command derives from. The same rules can therefore serve any command
 * built on that base.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

public sealed class CreateCapitalistTypeCommandValidator : AbstractValidator<CreateCapitalistTypeCommand>
{
    public CreateCapitalistTypeCommandValidator(ITranslate translate)
    {
        Include(new CapitalistTypeCommandValidator(translate));
    }
}

internal sealed class CapitalistTypeCommandValidator : AbstractValidator<CapitalistTypeParamDto>
{
    public CapitalistTypeCommandValidator(ITranslate translate)
    {
        // NotEmpty rejects null, empty or whitespace-only names, and a 256-character name fails
        // MaximumLength(255).
        RuleFor(c => c.Name)
            .NotEmpty().WithMessage(translate.GetValue("عنوان نوع تنخواه دار وارد نشده است"))
            .MaximumLength(255).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان نوع تنخواه دار بیشتر از حد مجاز است"));
    }
}
