/*
 * Checks a bulletin's input before it is saved: the name and body must be non-empty and at most
 * 400 and 4000 characters long, and the start and end dates and times must all be present. Each
 * WithMessage attaches to the rule written just before it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators;

public class BulletinValidator : AbstractValidator<BulletinParamDto>
{
    public BulletinValidator(ITranslate translate)
    {
        // The messages are translated once, when the validator is built, not on each validation.
        // An empty name fails only NotEmpty, and a 401-character name fails only the length rule.
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("لطفا عنوان اعلان را درست وارد کنید"))
            .MaximumLength(400)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای عنوان اعلان بیشتر از حد مجاز است"));

        RuleFor(c => c.Body).NotEmpty().WithMessage(translate.GetValue("لطفا توضیحات اعلان را درست وارد کنید"))
            .MaximumLength(4000)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات اعلان بیشتر از حد مجاز است"));

        RuleFor(c => c.FromDateLocal).NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ شروع اعلان را درست وارد کنید"));
        RuleFor(c => c.ToDateLocal).NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ پایان اعلان را درست وارد کنید"));
        
        RuleFor(c => c.FromTime).NotEmpty()
            .WithMessage(translate.GetValue("لطفا ساعت شروع اعلان را درست وارد کنید"));
        RuleFor(c => c.ToTime).NotEmpty()
            .WithMessage(translate.GetValue("لطفا تاریخ پایان اعلان را درست وارد کنید"));
    }
}
