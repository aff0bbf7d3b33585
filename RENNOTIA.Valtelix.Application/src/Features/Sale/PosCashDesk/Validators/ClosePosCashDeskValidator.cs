/*
 * Validates closing a shop cash desk. Both the shop desk code and the treasury desk code must be
 * non-zero. An async rule then loads the shop desk and rejects the request when the desk does not
 * exist, is already closed, or is being closed before its opening date. It also rejects the
 * request when the desk's owner has no account side.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PosCashDesk.Validators;

public class ClosePosCashDeskValidator : AbstractValidator<ClosePosCashDeskCommand>
{
    public ClosePosCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.PosCashDeskCode)
            .NotEmpty()
            .WithMessage(translate.CashDeskCodeNotSelectedCorrectly);

        RuleFor(c => c.CashDeskCode)
            .NotEmpty()
            .WithMessage(translate.TreasuryCashDeskNotSelectedCorrectlyForSettlement);

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var entity = await unitOfWork.PosCashDeskRepository.GetAsync(command.PosCashDeskCode);

                if (entity == null)
                {
                    context.AddFailure(translate.CashDeskCodeInvalid);
                    // Returning here matters because every check below reads fields of the loaded
                    // entity.
                    return;
                }

                // The checks from here on do not return, so one request can collect several
                // failures; for example, a closed desk with an early close time reports both.
                if (entity.IsClosed)
                {
                    context.AddFailure(translate.CashDeskAlreadyClosed);
                }

                if (command.CloseDatetime < entity.OpenDate)
                {
                    // The opening date is appended to the message so the user sees the earliest
                    // allowed close time.
                    context.AddFailure(
                        translate.ClosingCashDeskDateNotBeSmallerThanOpeningCashDeskDate + " : " +
                        entity.OpenDate.GetSystemDate());
                }

                // The user is the desk's owner, looked up by the desk's UserCode, not the
                // logged-in user; a correspondent code of zero or below counts as having no
                // account side.
                var user = await unitOfWork.UserRepository.GetAsync(entity.UserCode);
                if (user.CorrespondentCode <= 0)
                {
                    context.AddFailure(translate
                        .UserCashDeskNotHaveAccountSideInUserDefinitionSelectAccountSide);
                }
            });
    }
}
