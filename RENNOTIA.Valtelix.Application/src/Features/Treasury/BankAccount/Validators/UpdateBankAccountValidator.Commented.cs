/*
 * Validates an update request. It requires a non-zero bank account code and then applies every
 * shared bank account rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class UpdateBankAccountValidator : AbstractValidator<UpdateBankAccountCommand>
{
    public UpdateBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // For a long, NotEmpty fails only on the default 0, so negative codes pass this rule.
        RuleFor(c => c.Code).NotEmpty().WithMessage("کد حساب بانکی وارد نشده است");

        Include(new BankAccountValidator(unitOfWorkContext, translate));
    }
}
