/*
 * Checks a command that cashes received cheques to a bank, given a list of cheque codes and an
 * operation date. Both fields must be non-empty. An async rule then loads each code's turnovers
 * from the treasury document repository and takes the one with the highest article code as the
 * latest. It then checks that this latest turnover leaves the cheque at a cash desk, and that the
 * operation date is not before the cheque's due date. All failures are collected, so one run can
 * report several codes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class CashChequeToBankValidator : AbstractValidator<CashChequeToBankCommand>
{
    public CashChequeToBankValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is fetched once, when the validator is built, and the async rule below
        // captures it. Every run of this validator instance queries through that same unit of
        // work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.ChequeCodes).NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {

            foreach (var chequeCode in command.ChequeCodes)
            {

                var turnovers = await unitOfWork.TreasuryDocumentRepository.
                    GetChequeInTurnoverAsync(chequeCode);

                // An unknown code (null or empty turnovers) adds one failure and skips that code's
                // remaining checks. The other codes are still checked.
                if (turnovers == null || !turnovers.Any())
                {
                    context.AddFailure(string.Format(translate
                        .GetValue("کد چک دریافتی {0} اشتباه است"),
                        chequeCode));
                    continue;
                }

                // The highest TrsArticleCode is treated as the latest movement. For example, with
                // articles 3, 7 and 5, the turnover of article 7 decides.
                var chequeTurnover = turnovers.
                OrderByDescending(x => x.TrsArticleCode)
                .FirstOrDefault();

                if (chequeTurnover == null || chequeTurnover.ToCashDeskCode == null)
                    context.AddFailure(string.Format(translate
                    .GetValue("چک با کد {0} نزد صندوق وجود ندارد"),
                    chequeCode));

                // Only these four operation types count as a last movement that leaves the cheque
                // at the cash desk. Any other type adds the same message as the missing cash-desk
                // check, so one code can report it twice.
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
                    // Equal dates pass. A null due date skips this check.
                    if (command.Date < chequeTurnover.ChequeDate)
                        context.AddFailure(string.Format(translate.GetValue("تاریخ سررسید چک با کد {0} نمیتواند بزرگ تر از تاریخ عملیات باشد"), chequeCode));

                }
            }

        });

    }
}
