/*
 * Checks a command that cancels issued cheques: the code list and the date must be non-empty. Each
 * code needs outgoing turnovers whose latest entry is a payment held by a correspondent, and whose
 * earliest entry names the issuing bank account. The async rule loads turnovers per code through
 * the unit of work taken in the constructor and collects every failure instead of stopping at the
 * first.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class CancelChequeValidator : AbstractValidator<CancelChequeCommand>
{
    public CancelChequeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Captured by the async rule, so all of its repository calls go through this single unit
        // of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.ChequeCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد چک پرداختی وارد نشده است"));

        RuleFor(c => c.Date)
            .NotEmpty()
            .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                foreach (var chequeCode in command.ChequeCodes)
                {
                    // 1- چک پرداختی درست باشد
                    var paymentCheque = await unitOfWork.TreasuryDocumentRepository.GetChequeOutTurnoverAsync(chequeCode);
                    if (paymentCheque is null || !paymentCheque.Any())
                        context.AddFailure(string.Format(translate.GetValue("کد چک پرداختی {0} اشتباه است"), chequeCode));

                    // The highest article code is the latest turnover, used for the correspondent
                    // and payment checks; the lowest, taken separately below, is used for the
                    // issuing bank.
                    var payCheque = paymentCheque.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();

                    // 2- چک دسته بازگشایی نباشد جای طرف حسابش خالی است
                    if (payCheque?.ChequeType != ChequeType.Opening.ToInt())
                    {
                        // Opening cheques skip this correspondent check. A null latest turnover
                        // gives a null ChequeType, which differs from Opening, so it enters the
                        // branch and fails here.
                        if (payCheque is null || payCheque.ToCorrespondentCode == null)
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد طرف حساب وجود ندارد"),
                                chequeCode));
                    }

                    // 3- بانک صادر کننده باید مشخص باشد
                    var firstCheque = paymentCheque.OrderBy(x => x.TrsArticleCode).FirstOrDefault();
                    // Ascending order picks the earliest turnover, where the issuing bank account
                    // is recorded.
                    if (firstCheque is null || firstCheque.FromBankAccountCode == null)
                        context.AddFailure(string.Format(translate.GetValue("بانک صادر کنده چک با کد {0} نامشخص است"),
                            chequeCode));

                    // 2- نوع عملیات باید پرداخت چک باشد
                    if ((payCheque?.TrsOperationType ?? (int)TrsOperationType.Payment) != (int)TrsOperationType.Payment)
                        context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد طرف حساب وجود ندارد"),
                            chequeCode));

                }
            });
    }
}
