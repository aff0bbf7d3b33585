/*
 * Validates a cheque refund command. The cheque code list and the operation date must be present,
 * and every code must name a cheque whose latest turnover row shows it at a cash desk with an
 * allowed operation type. For each code, the async rule loads the turnover rows and takes the row
 * with the highest TrsArticleCode as the latest. It adds a translated failure when no rows exist,
 * when that row has no ToCashDeskCode, or when its type is outside four clearance and collection
 * types. Failures accumulate, so one code can yield two messages.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class RefundChequeValidator : AbstractValidator<RefundChequeCommand>
{
    public RefundChequeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.ChequeCodes)
            .NotEmpty().WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));
        RuleFor(c => c.Date)
            .NotEmpty().WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            // A null ChequeCodes falls back to an empty collection. The loop is then skipped, and
            // only the NotEmpty rule reports the missing codes.
            foreach (var chequeCode in command.ChequeCodes ?? [])
            {
                // One repository call is made per code, in sequence, so validation time grows with
                // the number of codes.
                var cheques = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                // An unknown code is reported and skipped, because the checks below need at least
                // one row.
                if (cheques == null || cheques.Any() == false)
                {
                    context.AddFailure(string.Format(translate.GetValue("کد چک دریافتی {0} اشتباه است"), chequeCode));
                    continue;
                }

                // The row with the largest TrsArticleCode counts as the latest. For example, with
                // rows coded 10 and 12, the row coded 12 decides.
                var lastCheque = cheques
                    .OrderByDescending(x => x.TrsArticleCode)
                    .FirstOrDefault();

                // This failure does not end the iteration. The type check below still runs and can
                // add the same message again for this code.
                if (lastCheque?.ToCashDeskCode == null)
                {
                    context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"),
                        chequeCode));
                }

                // 1. تبدیل به Nullable Enum
                // از داده خام (ممکن است int باشد) به Enum گذرا تبدیل می‌کنیم
                var type = (TrsOperationType?)(lastCheque?.TrsOperationType ?? (int)TrsOperationType.ReceiveCheque);

                // 2. چک کردن مجموعه مجاز
                bool isReceivedFromCashDesk;

                // Only ClearanceInternal, ClearanceInternalPayment, Collection and
                // CollectionPayment set the flag. Any other type fails, including the
                // ReceiveCheque fallback used when lastCheque is null.
                switch (type)
                {
                    // وصول دریافتی (تسویه داخلی)
                    case TrsOperationType.ClearanceInternal:

                    // وصول پرداختی داخلی
                    case TrsOperationType.ClearanceInternalPayment:

                    // واگذاری به حساب (Collection)
                    case TrsOperationType.Collection:

                    // واگذاری به حساب پرداختی (CollectionPayment)
                    case TrsOperationType.CollectionPayment:

                        isReceivedFromCashDesk = true;
                        break;
                    default:
                        isReceivedFromCashDesk = false;
                        break;
                }

                // Not() negates the flag, so the failure is added for every type outside the four
                // listed above.
                if (isReceivedFromCashDesk.Not())
                {
                    context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"),
                        chequeCode));
                }
            }
        });
    }
}
