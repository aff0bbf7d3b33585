/*
 * Guards deleting the last operation recorded on a cheque. The code must be present, and the
 * repository must return a non-zero document serial for that cheque's last operation. The lookup
 * is limited to the received or issued side chosen by IsChequeIn.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators
{
    public class DeleteLastChequeOperationValidator : AbstractValidator<DeleteLastChequeOperationCommand>
    {
        public DeleteLastChequeOperationValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.ChequeCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک وارد نشده است"));

            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // A result of zero is the only value treated as failure; any other serial lets
                    // the deletion proceed.
                    var documentTurnover = await unitOfWork.TreasuryDocumentRepository
                    .GetLastChequeOperationDocumentSerialAsync(command.ChequeCode,command.IsChequeIn);

                    if (documentTurnover == 0)//هیچ سندی برای چک ثبت نشده
                    {
                        // Takes its text from a ready-made property on translate instead of a
                        // GetValue lookup like the empty-code message.
                        context.AddFailure(translate.NoOperationalRegisteredForTreasuryDocument);
                    }
                });
        }
    }
}
