/*
 * Holds the field rules shared by create and update commands. Name is required and capped at 50
 * characters, Summary is capped at 100, and StoreType must be a defined enum value. Each failure
 * carries its own translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Validators;

public class StoreValidator : AbstractValidator<StoreParamDto>
{
    public StoreValidator(ITranslate translate)
    {

        // An empty name reports only the "not entered" message, while a 51-character name reports
        // only the length message.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام انبار وارد نشده است"))
            .MaximumLength(50)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام انبار بیش از حد مجاز است"));

        RuleFor(c => c.Summary)
            .MaximumLength(100)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات انبار بیش از حد مجاز است"));

        RuleFor(c => c.StoreType)
            .IsInEnum()
            .WithMessage(translate.GetValue("نوع انبار معتبر نمی باشد"));
    }
}
