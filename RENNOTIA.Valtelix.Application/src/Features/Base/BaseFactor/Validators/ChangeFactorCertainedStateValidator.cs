/*
 * Validates a request to change the certained state of the factors listed in Serials. The serial
 * list must always be non-empty. When IsCertained is false the request reverts the state, and one
 * async rule then runs three repository checks scoped to the fiscal year from the login token. The
 * checks cover serials registered with the taxpayer system, serials already sent to it, and
 * confirmed inventory-effectable documents. All three checks always run, so a single request can
 * collect up to three failures.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Shared.Common;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Validators
{
    public class ChangeFactorCertainedStateValidator : AbstractValidator<ChangeFactorCertainedStateCommand>
    {
        public ChangeFactorCertainedStateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            // Read once when the validator is built, so every check in this instance uses the
            // fiscal year held by the token at construction.
            short currentFiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            // Applies regardless of IsCertained.
            RuleFor(c => c.Serials).NotEmpty().WithMessage(translate.NoDocumentSelectedForOperation);

            // Only the revert direction is checked; setting the state to certained needs nothing
            // beyond a non-empty Serials.
            When(c => c.IsCertained.Not(), () =>
            {
                RuleFor(c => c).CustomAsync(async (command, context, token) =>
                {
                    var taxPayersRegisteredSerials = await unitOfWork.BaseFactorRepository.GetTaxPayersRegisteredSerialsAsync(currentFiscalYear, command.Serials);
                    if (taxPayersRegisteredSerials.Any())
                    {
                        // The returned serials are comma-joined into the message, so a result of
                        // 101 and 102 appears as "101,102".
                        context.AddFailure(string.Format(translate.GetValue("سریال فاکتورهای {0} در سامانه مودیان ثبت شده اند امکان بازگشت از قطعی وجود ندارد"), taxPayersRegisteredSerials.Join(",")));
                    }

                    var sentSerials = await unitOfWork.BaseFactorRepository.GetTaxPayersSentSerialsAsync(currentFiscalYear, command.Serials);
                    if (sentSerials.Any())
                    {
                        context.AddFailure(string.Format(translate.GetValue("سریال فاکتورهای {0} به سامانه مودیان ارسال شده اند امکان بازگشت از قطعی وجود ندارد"), sentSerials.Join(",")));
                    }

                    // Counts, among the requested serials, confirmed documents with
                    // isInventoryEffectable set; any count above zero blocks the revert and is
                    // formatted into the message.
                    var rialControleCount = await unitOfWork.BaseFactorRepository.GetConfirmedCountAsync(currentFiscalYear, isInventoryEffectable: true, serials: command.Serials);
                    if (rialControleCount > 0)
                    {
                        context.AddFailure(string.Format(translate.Format_NumberOf_DocumentIsRialControle_ReturnOperationImpossible, rialControleCount));
                    }
                });
            });
        }
    }
}
