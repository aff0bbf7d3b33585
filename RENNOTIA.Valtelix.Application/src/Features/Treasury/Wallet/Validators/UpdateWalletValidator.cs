/*
 * Validates a wallet update command by first requiring a non-empty Code and then applying the same
 * shared WalletValidator rules that creation uses.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators;

public class UpdateWalletValidator : AbstractValidator<UpdateWalletCommand>
{
    public UpdateWalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork(); 
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.GetValue("کد کیف پول وارد نشده است"));
        Include(new WalletValidator(unitOfWorkContext, translate));
    }
}
