/*
 * Validates a request to delete a cheque's last treasury operation. The cheque code must be
 * present, and an async rule asks the repository for the serial of the last document that touched
 * that cheque.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public sealed class DeleteLastChequeOperationCommandValidator : AbstractValidator<DeleteLastChequeOperationCommand>
    {
        public DeleteLastChequeOperationCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.ChequeCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک وارد نشده است"));

            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // IsChequeIn selects whether the received or the paid side is searched.
                    var serial = await unitOfWork.TreasuryDocumentRepository.
                        GetLastChequeOperationDocumentSerialAsync(command.ChequeCode, command.IsChequeIn);

                    // A serial of zero is read as no registered operation, so the deletion is
                    // rejected with that message.
                    if (serial == 0)
                        context.AddFailure(translate.NoOperationalRegisteredForTreasuryDocument);
                });
        }
    }

}
