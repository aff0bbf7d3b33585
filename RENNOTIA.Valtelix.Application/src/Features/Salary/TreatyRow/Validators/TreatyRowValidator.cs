/*
 * Holds the treaty-row rules that both the create and the update validators include. Code must be
 * greater than zero, and Name must be non-empty and no longer than 50 characters.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Validators
{
    public class TreatyRowValidator : AbstractValidator<TreatyRowParamDto>
    {
        public TreatyRowValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(c => c.Code)
                    .GreaterThan(0).WithMessage(translate.GetValue("کد ردیف پیمان وارد نشده است"));

            // NotEmpty rejects null, empty and whitespace-only names, and the length limit runs as
            // its own check in the same chain.
            RuleFor(c => c.Name)
                .NotEmpty().WithMessage(translate.ShoppingCenterCodeNotEnteredCorrectly)
                .MaximumLength(50).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام ردیف پیمان بیش از حد مجاز است"));


        }
    }
}
