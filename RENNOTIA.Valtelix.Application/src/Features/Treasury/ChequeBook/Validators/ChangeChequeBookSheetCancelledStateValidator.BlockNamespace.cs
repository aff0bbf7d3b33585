/*
 * Validates setting or clearing the cancelled state of one cheque-book sheet: both identifying
 * fields must be present, issued cheques are rejected, and the requested state must differ from
 * the current one.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators
{
    public class ChangeChequeBookSheetCancelledStateValidator : AbstractValidator<Commands.ChangeChequeBookSheetCancelledStateCommand>
    {
        public ChangeChequeBookSheetCancelledStateValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(x => x.ChequeBookCode).NotEmpty().WithMessage(translate.GetValue("کد دسته چک وارد نشده"));

            RuleFor(x => x.ChequeNumber).NotEmpty().WithMessage(translate.GetValue("شماره چک وارد نشده"));

            // Separate from the NotEmpty rules, so it runs even when they fail. An issued cheque
            // adds one failure and returns before the state checks.
            RuleFor(x => x).CustomAsync(async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();

                if (await unitOfWork.TreasuryDocumentRepository.IsChequeIssuedAsync(command.ChequeBookCode, command.ChequeNumber))
                {
                    context.AddFailure(translate.GetValue("چک صادر شده است امکان ابطال وجود ندارد"));
                    return;
                }

                var sheetCancelledState= await unitOfWork.ChequeBookRepository.IsCancelledSheetAsync(command.ChequeBookCode, command.ChequeNumber);

                // Asking to uncancel a sheet that is not cancelled, or to cancel one already
                // cancelled, fails; only an actual change of state passes.
                if (command.IsCancelled.Not() && sheetCancelledState.Not())
                {
                    context.AddFailure(translate.GetValue("چک ابطال نشده"));
                }

                if (command.IsCancelled && sheetCancelledState)
                {
                    context.AddFailure(translate.GetValue("چک ابطال شده"));
                }
            });
        }
    }
}
