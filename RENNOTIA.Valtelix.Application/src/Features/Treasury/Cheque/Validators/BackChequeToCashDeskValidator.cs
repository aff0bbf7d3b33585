/*
 * Checks a command that sends cheques back to the cash desk: the code list and the date must be
 * non-empty, and every listed cheque must currently be at a bank. A custom async rule loads each
 * code's incoming turnovers through the unit of work taken in the constructor. It judges the
 * latest turnover by article code and adds failures without stopping, so one command can report
 * problems for several codes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Commands;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Validators;

public class BackChequeToCashDeskValidator : AbstractValidator<BackChequeToCashDeskCommand>
{
    public BackChequeToCashDeskValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Resolved once per validator instance and captured by the async rule below, so every
        // validation run uses this same unit of work.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c.ChequeCodes)
            .NotEmpty()
            .WithMessage(translate.GetValue("کد چک دریافتی وارد نشده است"));

        RuleFor(c => c.Date)
            .NotEmpty()
            .WithMessage(translate.GetValue("تاریخ عملیات وارد نشده است"));

        RuleFor(c => c)
            .CustomAsync(async(command, context, token) =>
            {
                foreach (var chequeCode in command.ChequeCodes)
                {
                    // 1- چک دریافتی درست باشد
                    var incomeCheque = await unitOfWork.TreasuryDocumentRepository.GetChequeInTurnoverAsync(chequeCode);
                    if (incomeCheque is null || !incomeCheque.Any())
                        context.AddFailure(string.Format(translate.GetValue("کد چک دریافتی {0} اشتباه است"),
                            chequeCode));
                    
                    // The highest TrsArticleCode counts as the current turnover; with articles 10
                    // and 25, article 25 is judged. With no rows this is null, so the bank checks
                    // below fail as well.
                    var inCheque = incomeCheque?.OrderByDescending(x => x.TrsArticleCode).FirstOrDefault();

                    if (inCheque is null || inCheque.ToBankAccountCode == null)
                        context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد بانک وجود ندارد"),
                            chequeCode));

                    // A missing turnover falls back to a received cheque so that it fails this check
                    // as well.
                    if ((inCheque?.TrsOperationType ?? (int)TrsOperationType.ReceiveCheque) != (int)TrsOperationType.Cheque_Deposit)
                        context.AddFailure(string.Format(translate.GetValue("چک با کد {0} نزد بانک وجود ندارد"),
                            chequeCode));
                }
            });
    }
                
}
