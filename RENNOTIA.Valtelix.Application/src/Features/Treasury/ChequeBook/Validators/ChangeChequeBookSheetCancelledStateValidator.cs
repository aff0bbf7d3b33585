/*
 * Validates a change to a chequebook sheet's cancelled state. Both the chequebook code and the
 * cheque number must be non-empty, and an async rule checks the stored state.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Validators;

public class ChangeChequeBookSheetCancelledStateValidator : AbstractValidator<ChangeChequeBookSheetCancelledStateCommand>
{
    public ChangeChequeBookSheetCancelledStateValidator(IUnitOfWorkContext unitOfWorkContext
        , ITranslate translate)
    {
        RuleFor(x => x.ChequeBookCode)
            .NotEmpty().WithMessage(translate.GetValue("کد دسته چک وارد نشده"));

        RuleFor(x => x.ChequeNumber)
            .NotEmpty().WithMessage(translate.GetValue("شماره چک وارد نشده"));
        // A sheet already issued as a cheque is rejected, and the early return skips the
        // cancelled-state checks so only that one failure is reported.
        RuleFor(x => x).CustomAsync(
            async (command, context, token) =>
            {
                var unitOfWork = unitOfWorkContext.GetUnitOfWork();
                var issued = await unitOfWork.TreasuryDocumentRepository.IsChequeIssuedAsync(command.ChequeBookCode, command.ChequeNumber);
                if (issued)
                {
                    context.AddFailure(translate.GetValue("چک صادر شده است امکان ابطال وجود ندارد"));
                    return;
                }

                var isCancelled = await unitOfWork.ChequeBookRepository.IsCancelledSheetAsync(command.ChequeBookCode, command.ChequeNumber);
                // Together with the next line, this makes the request a toggle: IsCancelled false
                // needs a cancelled sheet, and IsCancelled true needs an uncancelled one. For
                // example, cancelling a sheet that is already cancelled fails, while restoring a
                // cancelled sheet passes.
                if (command.IsCancelled.Not() && isCancelled.Not()) context.AddFailure(translate.GetValue("چک ابطال نشده"));

                if (command.IsCancelled && isCancelled) context.AddFailure(translate.GetValue("چک ابطال شده"));
            }
        );
    }
}
