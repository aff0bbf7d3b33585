/*
 * Validates a command that moves received cheques to a cash desk, given cheque codes and an
 * operation date, both of which must be non-empty. For each code, an async rule fetches its
 * turnovers and takes the one with the highest article code as current. That turnover must name a
 * destination cash desk and have one of four operation types, and the operation date must not
 * precede the cheque's due date. Failures accumulate across all codes rather than stopping at the
 * first.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class CashChequeToCashDeskValidator : AbstractValidator<CashChequeToCashDeskCommand>
{
    public CashChequeToCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Obtained once, when the validator is constructed, and shared by every run of the async
        // rule through the closure.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.ChequeCodes).NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {


            foreach (var chequeCode in command.ChequeCodes)
            {
                var turnovers = await unitOfWork.TreasuryDocumentRepository.
                       GetChequeInTurnoverAsync(chequeCode);

                // Codes with no turnovers get a single failure, and continue skips their other
                // checks.
                if (turnovers == null || !turnovers.Any())
                {
                    context.AddFailure(string.Format(translate
                        .GetValue("کد چک دریافتی {0} اشتباه است"),
                        chequeCode));
                    continue;
                }

                // Ordering descending by TrsArticleCode picks the newest article. For example,
                // articles 2 and 9 give article 9.
                var chequeTurnover = turnovers.
                OrderByDescending(x => x.TrsArticleCode)
                .FirstOrDefault();

                if (chequeTurnover == null || chequeTurnover.ToCashDeskCode == null)
                    context.AddFailure(string.Format(translate
                    .GetValue("چک با کد {0} نزد صندوق وجود ندارد"),
                    chequeCode));

                // A latest turnover of any other type fails with the cash-desk message, which the
                // previous check may already have added for the same code.
                var isLastTurnoverOnCash = (TrsOperationType?)chequeTurnover?.TrsOperationType ==
                  TrsOperationType.CashChequeInCome
                  || (TrsOperationType?)chequeTurnover?.TrsOperationType ==
                   TrsOperationType.TransferReceivedCheque
                  || (TrsOperationType?)chequeTurnover?.TrsOperationType ==
                   TrsOperationType.CompletionChequeCost
                  || (TrsOperationType?)chequeTurnover?.TrsOperationType ==
                   TrsOperationType.CompletionChequeCollateral;

                if (!isLastTurnoverOnCash)
                    context.AddFailure(string.Format(translate
                    .GetValue("چک با کد {0} نزد صندوق وجود ندارد"),
                    chequeCode));

                if (chequeTurnover!.ChequeDate != null)
                {
                    // A date equal to the due date is accepted. Unlike the other failures, this
                    // message carries no cheque code.
                    if (command.Date < chequeTurnover.ChequeDate)
                        context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));

                }
            }

        });
    }
}
