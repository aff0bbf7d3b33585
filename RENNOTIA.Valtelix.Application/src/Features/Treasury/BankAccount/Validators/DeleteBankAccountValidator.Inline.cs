/*
 * Decides whether a bank account may be deleted. Code must be non-zero, the account must exist,
 * and it must have no linked POS terminals, treasury documents or cheque books.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Commands;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Validators;

public class DeleteBankAccountValidator : AbstractValidator<DeleteBankAccountCommand>
{
    public DeleteBankAccountValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code).NotEmpty().WithMessage(translate.BankCodeNotEnteredCorrectly);

        // This rule targets the whole command and checks each condition on its own, awaiting the
        // four repository calls in order, so one request can collect several failures. It still
        // runs when Code is 0, because the NotEmpty rule above does not stop it.
        RuleFor(c => c).CustomAsync(async (command, context, token) => 
        {
            if ((await unitOfWork.BankAccountRepository.IsEntityExistsAsync(command.Code)).Not())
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
