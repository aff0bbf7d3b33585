/*
 * Validates a request to move one or more received cheques back to the cash desk. It first
 * requires cheque codes and a date. For each code it then loads the cheque's incoming turnover
 * records and treats the one with the highest TrsArticleCode as the cheque's current state. That
 * record must name a destination bank account and carry the ChequeAsBank operation type. Failures
 * are only added to the context, so every code is still checked and one bad code can produce
 * several messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public sealed class BackChequeToCashDeskCommandValidator : AbstractValidator<BackChequeToCashDeskCommand>

{
    public BackChequeToCashDeskCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule below
        // captures it for every validation this instance runs.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.ChequeCodes).NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // NotEmpty above already reports a null list; this guard only keeps the loop from
            // enumerating null.
            if (command.ChequeCodes is null)
            {
                return;
            }

            foreach (var chequeCode in command.ChequeCodes)
            {
                var cheques = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                if (cheques is null || cheques.Any().Not())
                {
                    context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));
                }

                // If the records carry articles 10, 12 and 15, article 15 alone decides where the
                // cheque is now.
                var cheque = cheques.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
                if (cheque?.ToBankAccountCode == null)
                {
                    context.AddFailure(translate.GetValue("چک نزد بانک وجود ندارد"));
                }

                // When no record is found, default gives 0, so this check fails unless
                // ChequeAsBank itself equals 0. It can then add the same message a second time.
                if ((cheque?.TrsOperationType ?? default) != (int)TrsOperationType.ChequeAsBank)
                {
                    context.AddFailure(translate.GetValue("چک نزد بانک وجود ندارد"));
                }
            }
        });
    }
}
