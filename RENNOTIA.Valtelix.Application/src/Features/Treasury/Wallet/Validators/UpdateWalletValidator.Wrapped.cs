/*
 * Validates wallet updates using the shared WalletValidator rules plus a required wallet code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Validators;

public class UpdateWalletValidator : AbstractValidator<UpdateWalletCommand>
{
    public UpdateWalletValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        // For a long code, NotEmpty rejects the default value 0, so an update without a code fails
        // here.
        RuleFor(c => c.Code).NotEmpty()
            .WithMessage(translate.GetValue("کد کیف پول وارد نشده است"));

        // Include accepts the WalletParamDto validator only because UpdateWalletCommand is
        // assignable to WalletParamDto.
        Include(new WalletValidator(unitOfWorkContext, translate));
    }
}
