/*
 * Validates a command that cashes a paid-out cheque held by a correspondent. The cheque code and
 * date are required. An async rule loads the paid-side turnover rows and takes the one with the
 * highest TrsArticleCode. It adds failures when that row has no ToCorrespondentCode, is not a
 * PaymentCheque operation, or when the operation date is earlier than the cheque's due date.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands
{
    public sealed class CashPaymentChequeCommandValidator : AbstractValidator<CashPaymentChequeCommand>
    {
        public CashPaymentChequeCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            RuleFor(c => c.ChequeCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک پرداختی وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));
            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    var turnoverList = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(command.ChequeCode);
                    if (turnoverList is null || turnoverList.Any().Not())
                        context.AddFailure(translate.GetValue("کد چک پرداختی اشتباه است"));
                    var turnover = turnoverList.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();
                    if (turnover is null || turnover.ToCorrespondentCode is null)
                        context.AddFailure(translate.GetValue("چک نزد طرف حساب وجود ندارد"));
                    // With no row the type defaults to PaymentCheque, so this check passes and the
                    // correspondent failure above stays the only one for that case.
                    if (((turnover?.TrsOperationType ?? (int)TrsOperationType.PaymentCheque) == (int)TrsOperationType.PaymentCheque).Not())
                        context.AddFailure(translate.GetValue("چک نزد طرف حساب وجود ندارد"));
                    // A date equal to the due date passes, and a cheque without a due date skips
                    // this check.
                    if (turnover?.ChequeDate != null && command.Date < turnover.ChequeDate)
                        context.AddFailure(translate.GetValue("تاریخ عملیات نمیتواند کوچک تر از تاریخ سررسید چک باشد"));
                });
        }
    }

}
