/*
 * Validates opening a POS cash desk for the logged-in user. A store must be selected and must
 * exist, the server's current time must fall within the login's fiscal-year range, and the user
 * must not already have a cash desk returned by the repository query.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Validators;

public class OpenPosCashDeskValidator : AbstractValidator<OpenPosCashDeskCommand>
{
    public OpenPosCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        RuleFor(c => c.StoreCode)
        .NotEmpty().WithMessage(translate.StoreNotSelected)
        .CustomAsync(async (storeCode, context, token) =>
        {
            // The existence check looks up the store code taken from the command.
            var storeExists = await unitOfWork.StoreRepository.IsEntityExistsAsync(storeCode);

            if (!storeExists)
            {
                context.AddFailure(translate.SelectedStoreCodeInvalid);
            }
            return;
        });
        
        RuleFor(c => c)
         .CustomAsync(async (command, context, token) =>
         {
             // The current server time is checked, not a date from the command. The bounds are
             // inclusive, so a time equal to StartSalMali or EndSalMali passes.
             var currentDate = DateTime.Now;
             if (currentDate < tokenHelper.LoginInfo.StartSalMali || currentDate > tokenHelper.LoginInfo.EndSalMali)
             {
                 context.AddFailure(translate.OpeningCashDeskDateNotInFiscalYear);
             }

             // The query uses the logged-in user's code from the token rather than anything in the
             // command.
             var cashDesk = await unitOfWork.PosCashDeskRepository.GetAllAsync(tokenHelper.LoginInfo.UserCode.ToInt(), false, null, null, 0);
             // Any returned record fails the request, so a user cannot have a second cash desk
             // registered this way.
             if (cashDesk.RecordCount > 0)
             {
                 context.AddFailure(translate.ForCurrentUserOpeningCashDeskRegisteredInSystem);
             }

             return;
         });

    }
}
