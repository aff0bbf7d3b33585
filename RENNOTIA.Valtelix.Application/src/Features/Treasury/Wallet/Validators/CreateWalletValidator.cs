/*
 * Validates a wallet create command only through the shared WalletValidator rules, so creation
 * gets the same name, bank account and currency checks that updates use.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators;

public class CreateWalletValidator : AbstractValidator<CreateWalletCommand>
{
    public CreateWalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new WalletValidator(unitOfWorkContext, translate));
    }
}
