/*
 * Validates a group account delete command. The code must be positive, and only then is it checked
 * asynchronously against ledger accounts; a failure is added when any ledger account links to this
 * group account.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators
{
    public class DeleteGroupAccountValidator : AbstractValidator<DeleteGroupAccountCommand>
    {
        public DeleteGroupAccountValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // CascadeMode.Stop makes a code of 0 or below fail on GreaterThan alone and skips the
            // repository call. The messages are translated once, when the validator is built.
            RuleFor(a => a.Code)
                .Cascade(CascadeMode.Stop)
                .GreaterThan(0)
                .WithMessage(translate.GetValue("شماره حساب نامعتبر است"))

                .CustomAsync(async (code, context, token) =>
                {
                    // has link group account
                    if (await unitOfWork.LedgerAccountRepository.HasLinkGroupAccountAsync(code))
                        context.AddFailure(
                            translate.GetValue("برای این حساب، کل تعریف شده امکان حذف وجود ندارد"));
                });



        }
    }
}
