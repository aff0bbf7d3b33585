/*
 * Validates a command that hands received cheques over to a correspondent. Field rules require
 * cheque codes, a correspondent code, a destination subsidiary account code and a date, and an
 * async rule checks that each cheque's latest turnover leaves it in a cash desk. The per-cheque
 * check is the same as in the bank-deposit validator, so both accept and reject the same cheques.
 * The unit of work is taken once in the constructor and reused by the async rule on every
 * validation.
 */
using FluentValidation;
using System.Linq;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators
{
    public class ExpendChequeToCorrespondentValidator
        : AbstractValidator<ExpendChequeToCorrespondentCommand>
    {
        public ExpendChequeToCorrespondentValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // A null or empty list fails here, but the async rule below still runs.
            RuleFor(c => c.ChequeCodes)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک وارد نشده"));

            RuleFor(c => c.CorrespondentCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد طرف حساب وارد نشده"));

            RuleFor(c => c.SubsidiaryAccountCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد حساب معین مقصد وارد نشده"));


            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));



            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // The empty fallback covers a null list, and each code, repeated or not, is
                    // checked on its own.
                    foreach (var chequeCode in command.ChequeCodes ?? [])
                    {
                        var chequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                        if (chequeTurnovers == null || chequeTurnovers.Any().Not())
                        {
                            context.AddFailure(string.Format(translate.GetValue("کد چک {0} اشتباه است"), chequeCode));
                        }

                        // Ordering by article code descending picks the newest turnover: for codes
                        // 3 and 12, the entry with 12 wins. An empty or null history leaves this
                        // null.
                        var chequeSummary = chequeTurnovers?
                           .OrderByDescending(x => x.TrsArticleCode)
                           .FirstOrDefault();

                        // A null summary also lands here, so a code with no turnovers is reported
                        // twice: once as wrong and once as not at the cash desk.
                        if (chequeSummary?.ToCashDeskCode == null)
                        {
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"), chequeCode));
                        }
                        // Defaulting to ReceiveCheque stops a missing summary from producing a
                        // third failure in the type check.
                        var operationType = chequeSummary?.TrsOperationType ?? (int)TrsOperationType.ReceiveCheque;
                        // Only these four operation types count as the cheque being held by a cash
                        // desk. Any other latest operation fails with the same message as the
                        // check above.
                        if ((operationType == (int)TrsOperationType.ReceiveCheque ||
                            operationType == (int)TrsOperationType.TransferChequeToCashDesk ||
                            operationType == (int)TrsOperationType.GetChequeFromSalary ||
                            operationType == (int)TrsOperationType.GetChequeFromExpense).Not())
                        {
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"), chequeCode));
                        }
                    }
                });

        }
    }
}
