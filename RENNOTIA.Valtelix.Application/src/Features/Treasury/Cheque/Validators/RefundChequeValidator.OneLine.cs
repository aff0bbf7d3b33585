/*
 * Validates a refund of received cheques. The command needs at least one cheque code and a date.
 * Each code must name a cheque whose latest turnover leaves it at a cash desk under a cash-desk
 * operation type. The checks run for each code against the treasury document repository and add
 * translated failures without stopping the loop.
 */
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class RefundChequeValidator : AbstractValidator<RefundChequeCommand>
{
    public RefundChequeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.ChequeCodes)
            .NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // A null ChequeCodes produces no iterations here, because the NotEmpty rule already
            // reports it.
            foreach (var chequeCode in command.ChequeCodes ?? [])
            {
                var chequeInTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);

                if (chequeInTurnovers is null || chequeInTurnovers.Any() is false)
                    context.AddFailure(string.Format(translate.GetValue("کد چک دریافتی {0} اشتباه است"), chequeCode));

                // The latest turnover is the one with the highest TrsArticleCode. For an unknown
                // code it is null, so that code also gets the cash-desk failure below.
                var lastTurnover = chequeInTurnovers?
                    .OrderByDescending(x => x.TrsArticleCode)
                    .FirstOrDefault();

                if (lastTurnover?.ToCashDeskCode == null)
                    context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"), chequeCode));

                var operationType = (TrsOperationType)(lastTurnover?.TrsOperationType ?? 1);
                var isCashDeskCheque = operationType is
                    TrsOperationType.ReceivedCheque or
                    TrsOperationType.BorrowerCheque or
                    TrsOperationType.CollectedCheque or
                    TrsOperationType.SupportCheque;

                if (isCashDeskCheque is false)
                    context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"), chequeCode));
            }
        });
    }
}
