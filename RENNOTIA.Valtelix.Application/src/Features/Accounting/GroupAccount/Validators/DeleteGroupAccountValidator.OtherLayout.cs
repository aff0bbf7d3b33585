/*
 * Validates a delete-group-account command. Code must be greater than zero, and only then is the
 * ledger account repository asked whether any ledger account links to that group account, which
 * blocks the delete.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Validators;

public class DeleteGroupAccountValidator : AbstractValidator<DeleteGroupAccountCommand>
{
    public DeleteGroupAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // CascadeMode.Stop keeps a zero or negative code from ever reaching the database check.
        RuleFor(a => a.Code).Cascade(CascadeMode.Stop).GreaterThan(0).WithMessage(translate.GetValue("شماره حساب نامعتبر است"))
        .CustomAsync(async (code, context, token) =>
        {
            if (await unitOfWork.LedgerAccountRepository.HasLinkGroupAccountAsync(code))
            {
                context.AddFailure(translate.GetValue("برای این حساب، کل تعریف شده امکان حذف وجود ندارد"));
            }
        });
    }
}
