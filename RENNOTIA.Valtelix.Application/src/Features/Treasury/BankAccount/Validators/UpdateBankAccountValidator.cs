/*
 * Validates an update bank account command. It requires a non-zero Code and then applies the
 * shared BankAccountValidator rules through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class UpdateBankAccountValidator : AbstractValidator<UpdateBankAccountCommand>
{
    public UpdateBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // On a long, NotEmpty rejects only 0.
        RuleFor(c => c.Code).NotEmpty().WithMessage("کد حساب بانکی وارد نشده است");
        Include(new BankAccountValidator(unitOfWorkContext, translate));
    }
}
