/*
 * Validates a request to close a POS cash desk. Both codes must be non-zero, and one async rule
 * loads the POS cash desk by code to check that it exists and is still open, that the closing time
 * is not before its opening date, and that its user has a positive correspondent code. A missing
 * cash desk ends the rule after one failure. Each other check adds its own failure and lets the
 * rest run, so several messages can come back together.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PosCashDesk.Validators;

public class ClosePosCashDeskValidator : AbstractValidator<ClosePosCashDeskCommand>
{
    public ClosePosCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Both codes are longs, so NotEmpty rejects only the default value 0.
        RuleFor(c => c.PosCashDeskCode).NotEmpty().WithMessage(translate.CashDeskCodeNotSelectedCorrectly);

        RuleFor(c => c.CashDeskCode).NotEmpty().WithMessage(translate.TreasuryCashDeskNotSelectedCorrectlyForSettlement);

        RuleFor(c => c)
        .CustomAsync(async (command, context, token) =>
        {
            var posCashDesk = await unitOfWork.PosCashDeskRepository.GetAsync(command.PosCashDeskCode);

            if (posCashDesk == null)
            {
                context.AddFailure(translate.CashDeskCodeInvalid);
                // Stop here, because every later check reads posCashDesk.
                return;
            }

            if (posCashDesk.IsClosed)
            {
                context.AddFailure(translate.CashDeskAlreadyClosed);
            }

            if (command.CloseDatetime < posCashDesk.OpenDate)
            {
                // The failure text ends with the cash desk's opening date, formatted by
                // GetSystemDate, so the user can see the earliest allowed closing time.
                context.AddFailure(translate.ClosingCashDeskDateNotBeSmallerThanOpeningCashDeskDate + " : " + posCashDesk.OpenDate.GetSystemDate());
            }

            var user = await unitOfWork.UserRepository.GetAsync(posCashDesk.UserCode, null, null, false, "");

            // A correspondent code of zero or below fails, so the user must have a positive code
            // before the desk can close.
            if (user.CorrespondentCode <= 0)
            {
                context.AddFailure(translate.UserCashDeskNotHaveAccountSideInUserDefinitionSelectAccountSide);
            }

            return;
        });
    }
}
