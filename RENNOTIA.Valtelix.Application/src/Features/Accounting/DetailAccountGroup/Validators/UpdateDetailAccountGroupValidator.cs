/*
 * Validates an update command before it runs. The code must be non-zero and must name an existing
 * group, and the name must be present and at most 255 characters long.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands;
using System;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Validators
{
    public class UpdateDetailAccountGroupValidator : AbstractValidator<UpdateDetailAccountGroupCommand>
    {
        public UpdateDetailAccountGroupValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // Taken once when the validator is built; the async rule captures it and reuses it for
            // every lookup.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // NotEmpty on a long rejects 0. CascadeMode.Stop ends the rule at the first failure,
            // so a zero code never reaches the existence lookup and gets only one message.
            RuleFor(c => c.Code)
                .Cascade(CascadeMode.Stop)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد گروه تفصیل نا معتبر است"))
                .CustomAsync(async (code, context, token) =>
                {
                    if (!await unitOfWork.DetailAccountGroupRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.GetValue("کد گروه تفصیل نا معتبر است"));
                    }
                });

            // Name is checked only for presence and length; this validator does not test it for
            // duplicates.
            RuleFor(s => s.Name)
                .NotEmpty()
                .WithMessage(translate.GetValue("نام گروه تفصیل وارد نشده است"))
                .MaximumLength(255)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام گروه تفصیل بیش از حد مجاز است"));
        }
    }
}
