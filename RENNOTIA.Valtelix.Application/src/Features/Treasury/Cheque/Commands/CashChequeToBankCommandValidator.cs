/*
 * Validates cashing a received cheque into a bank. The code and date are required. The incoming
 * turnover record with the highest TrsArticleCode is taken as the cheque's current state. It must
 * name a cash desk, its operation type must be InCheque or CheckReceived, and the operation date
 * must not fall before the cheque's due date.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;

public sealed class CashChequeToBankCommandValidator : AbstractValidator<CashChequeToBankCommand>

{
    public CashChequeToBankCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        RuleFor(c => c.ChequeCode).NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));
        RuleFor(c => c.Date).NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var cheques = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(command.ChequeCode);
            if (cheques is null || cheques.Any().Not())
            {
                context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));
            }

            // Sorting descending picks the newest article. For articles 4 and 8, article 8 is
            // checked.
            var cheque = cheques.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
            if (cheque?.ToCashDeskCode == null)
            {
                context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
            }

            // When no record exists, the operation type falls back to the number 1 cast to the
            // enum, and the check below decides on that value.
            var operationType = (TrsOperationType)(cheque?.TrsOperationType ?? 1);
            // The non-short-circuit | evaluates both comparisons. The rule fails unless the type
            // matches one of the two values.
            if ((operationType == TrsOperationType.InCheque | operationType == TrsOperationType.CheckReceived).Not())
            {
                context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
            }
            // The date check is skipped when there is no record or no due date. The comparison is
            // strict, so an operation dated on the due date itself is accepted.
            if (cheque?.ChequeDate is not null)
            {
                if (command.Date < cheque.ChequeDate)
                {
                    context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));

                }
            }
        });
    }
}
