/*
 * Validates a command that cashes a received cheque held at a cash desk. Two rules require a
 * cheque code and an operation date. An async rule loads the cheque's received-side turnover rows
 * through the unit of work taken once in the constructor. It picks the row with the highest
 * TrsArticleCode and checks three things: that the row names a destination cash desk, that it is a
 * ReceiptCheque or ReceivedCheque operation, and that the date is not before the cheque's due
 * date.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public sealed class CashChequeToCashDeskCommandValidator : AbstractValidator<CashChequeToCashDeskCommand>
    {
        public CashChequeToCashDeskCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.ChequeCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    var turnoverList = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(command.ChequeCode);
                    if (turnoverList is null || turnoverList.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک دریافتی اشتباه است"));
                    // The row with the highest TrsArticleCode decides where the cheque sits; rows
                    // 3, 7 and 5 give row 7.
                    var turnover = turnoverList.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
                    if (turnover is null || turnover.ToCashDeskCode is null)
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
                    // A missing row defaults to ReceiptCheque, so the type check passes and only
                    // the cash-desk failure above is reported.
                    var type = (TrsOperationType)(turnover?.TrsOperationType ?? (int)TrsOperationType.ReceiptCheque);
                    if ((type is TrsOperationType.ReceiptCheque or TrsOperationType.ReceivedCheque).Not())
                        context.AddFailure(translate.GetValue("چک نزد صندوق وجود ندارد"));
                    if (turnover?.ChequeDate != null && command.Date < turnover.ChequeDate)
                        context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));
                });
        }
    }
}
