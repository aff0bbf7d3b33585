/*
 * Holds the field rules shared by the create and update shopping center commands, which pull them
 * in with Include. Every message is resolved through ITranslate when the validator is built.
 * Because Include feeds these rules into both commands, changing a rule here changes both.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Commands
{
    internal sealed class ShoppingCenterCommandValidator : AbstractValidator<ShoppingCenterCommandDto>
    {
        public ShoppingCenterCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(c => c.Name)
                .NotEmpty()
                .WithMessage(translate.ShoppingCenterCodeNotEnteredCorrectly)
                .MaximumLength(100)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام مرکز خرید و فروش بیش از حد مجاز است"));

            // Summary has no NotEmpty rule, so it may be null or empty, as long as it stays within
            // 500 characters.
            RuleFor(c => c.Summary)
                .MaximumLength(500)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات مرکز خرید و فروش بیشتر از حد مجاز است"));

            // NotNull and GreaterThan(0) report the same message, so null and 0 look alike to the
            // caller. Both handlers read DetailAccountCode.Value, which this rule guards.
            RuleFor(c => c.DetailAccountCode)
                .NotNull()
                .WithMessage(translate.GetValue("حساب تفصیل وارد نشده است"))
                .GreaterThan(0)
                .WithMessage(translate.GetValue("حساب تفصیل وارد نشده است"));
        }
    }
}
