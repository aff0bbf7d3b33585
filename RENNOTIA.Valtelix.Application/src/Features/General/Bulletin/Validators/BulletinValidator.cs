/*
 * Holds the shared rules for bulletin input: the title and body must be non-empty and at most 400
 * and 4000 characters, and both dates and both times must be non-empty. Messages are looked up
 * through ITranslate once, when the validator is built.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators;

public class BulletinValidator : AbstractValidator<BulletinParamDto>
{
    public BulletinValidator(ITranslate translate)
    {
        // Each WithMessage binds to the check right before it, so an empty value and an overlong
        // one get different messages.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا عنوان اعلان را درست وارد کنید"))
            .MaximumLength(400)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان اعلان بیشتر از حد مجاز است"));

        RuleFor(c => c.Body)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا توضیحات اعلان را درست وارد کنید"))
            .MaximumLength(4000)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات اعلان بیشتر از حد مجاز است"));

        // NotEmpty fails on null, on empty strings and on a type's default value.
        RuleFor(c => c.FromDateLocal)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ شروع اعلان را درست وارد کنید"));

        RuleFor(c => c.ToDateLocal)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ پایان اعلان را درست وارد کنید"));

        RuleFor(c => c.FromTime)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا ساعت شروع اعلان را درست وارد کنید"));


        RuleFor(c => c.ToTime)
            .NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ پایان اعلان را درست وارد کنید"));
    }
}
