/*
 * Validates wallet creation only by including the shared WalletValidator rules, so any change to
 * those rules also applies to creation.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators;

public class CreateWalletValidator : AbstractValidator<CreateWalletCommand>
{
    public CreateWalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        Include(new WalletValidator(unitOfWorkContext, translate));
    }
}
