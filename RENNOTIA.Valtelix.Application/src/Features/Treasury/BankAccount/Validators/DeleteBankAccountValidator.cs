/*
 * Validates a bank account delete. The code must be non-zero. One async rule over the whole
 * command checks that the account exists and that no POS terminal, treasury document or cheque
 * book still links to it.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class DeleteBankAccountValidator : AbstractValidator<DeleteBankAccountCommand>
{
    public DeleteBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // For a long, NotEmpty fails only on the default value 0.
        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.BankCodeNotEnteredCorrectly);

        // The four checks run in order and each adds its own failure, so one request can collect
        // several messages. This rule is separate from the Code rule, so it still queries the
        // repositories when Code is 0.
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var entityMissing =
                (await unitOfWork.BankAccountRepository.IsEntityExistsAsync(command.Code)).Not();

            if (entityMissing)
            {
                context.AddFailure(translate.GetValue("بانک وجود ندارد"));
            }

            if (await unitOfWork.PosRepository.HasLinkBankAccountAsync(command.Code))
            {
                context.AddFailure(translate.GetValue("به دلیل وجود کارتخوان برای حساب بانکی امکان حذف وجود ندارد"));
            }

            if (await unitOfWork.TreasuryDocumentRepository.HasLinkBankAccountAsync(command.Code))
            {
                context.AddFailure(translate.BankAccountHasBeenUsedInPaymentReceiptDocuments_DeleteImpossible);
            }

            if (await unitOfWork.ChequeBookRepository.HasLinkBankAsync(command.Code))
            {
                context.AddFailure(translate.BankAccountChequeBook_DeleteImpossible);
            }
        });
    }
}
