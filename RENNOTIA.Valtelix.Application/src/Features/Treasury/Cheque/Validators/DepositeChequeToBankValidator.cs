/*
 * Validates a command that deposits received cheques into a bank account. Three field rules
 * require cheque codes, a bank account code and a date, and one async rule checks each cheque
 * against its treasury turnover history. The unit of work is resolved once when the validator is
 * built and is captured by the async rule, so every validation run on this instance reads through
 * that same unit of work.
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
    public class DepositeChequeToBankValidator
        : AbstractValidator<DepositeChequeToBankCommand>
    {
        public DepositeChequeToBankValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // NotEmpty rejects both a null list and an empty list of codes.
            RuleFor(c => c.ChequeCodes)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

            RuleFor(c => c.BankAccountCode)
                .NotEmpty()
                .WithMessage(translate.GetValue("کد بانک وارد نشده است"));

            RuleFor(c => c.Date)
                .NotEmpty()
                .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

            RuleFor(c => c)
                .CustomAsync(async (command, context, token) =>
                {
                    // The async rule still runs when ChequeCodes is null, so the empty fallback
                    // keeps the loop from throwing. Duplicate codes are looked up and reported
                    // once per occurrence.
                    foreach (var chequeCode in command.ChequeCodes ?? [])
                    {
                        var chequeTurnovers = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                        if (chequeTurnovers == null || chequeTurnovers.Any().Not())
                        {
                            context.AddFailure(string.Format(translate.GetValue("کد چک دریافتی {0} اشتباه است"), chequeCode));
                        }

                        // The turnover with the highest article code is taken as the cheque's
                        // current state: for article codes 5, 9 and 7, the entry with 9 is used.
                        // With no turnovers this is null, so the check below adds a second failure
                        // for the same code.
                        var chequeSummary = chequeTurnovers?
                           .OrderByDescending(x => x.TrsArticleCode)
                           .FirstOrDefault();

                        if (chequeSummary?.ToCashDeskCode == null )
                        {
                            context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد صندوق وجود ندارد"), chequeCode));
                        }
                        // A missing summary falls back to ReceiveCheque, which passes the type
                        // check, so an unknown code yields two failures, not three.
                        var operationType = chequeSummary?.TrsOperationType ?? (int)TrsOperationType.ReceiveCheque;
                        // The latest operation must be one of these four types. Any other type is
                        // reported with the same not-at-cash-desk message as the null check above.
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
