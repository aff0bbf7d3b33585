/*
 * Holds the code and name rules shared by group account validators: the code must be greater than
 * 0, and the name must be non-empty and at most 255 characters.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators
{
    public class GroupAccountValidator : AbstractValidator<GroupAccountParamDto>
    {
        public GroupAccountValidator(
            ITranslate translate)
        {
            RuleFor(a => a.Code)
                .Cascade(CascadeMode.Stop)
                .GreaterThan(0)
                .WithMessage(translate.GetValue("شماره حساب نامعتبر است"));

            // An empty name fails only NotEmpty, because its length is under 255; a 256-character
            // name fails only MaximumLength.
            RuleFor(a => a.Name)
                .NotEmpty()
                .WithMessage(translate.GetValue("نام حساب وارد نشده است"))
                .MaximumLength(255)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه بیش از حد مجاز است"));
        }
    }
}
