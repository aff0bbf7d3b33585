/*
 * Validates opening a shop cash desk. The store code must be non-zero and must exist in the store
 * repository. The current server time must fall within the login's fiscal year, and the logged-in
 * user must have no desk already recorded as open.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Validators;

public class OpenPosCashDeskValidator : AbstractValidator<OpenPosCashDeskCommand>
{
    public OpenPosCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.StoreCode)
            .NotEmpty()
            .WithMessage(translate.StoreNotSelected)
            .CustomAsync(async (storeCode, context, token) =>
            {
                if (!await unitOfWork.StoreRepository.IsEntityExistsAsync(storeCode))
                {
                    context.AddFailure(translate.SelectedStoreCodeInvalid);
                }
            });

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                // The server clock is used because the command carries no opening date.
                var date = DateTime.Now;

                // بررسی بازه زمانی سال مالی
                if (date < tokenHelper.LoginInfo.StartSalMali ||
                    date > tokenHelper.LoginInfo.EndSalMali)
                {
                    context.AddFailure(translate.OpeningCashDeskDateNotInFiscalYear);
                }

                // بررسی وجود صندوق باز تکراری
                var existOpenPosCashDesk = await unitOfWork.PosCashDeskRepository.GetAllAsync(
                    tokenHelper.LoginInfo.UserCode.ToInt(-1), false);

                // A single matching record is enough to fail; the user code is converted with -1
                // as its fallback, matching the handler's conversion.
                if (existOpenPosCashDesk.RecordCount > 0)
                {
                    context.AddFailure(translate.ForCurrentUserOpeningCashDeskRegisteredInSystem);
                }
            });
    }
}
