/*
 * Holds the shared loan rule that the create and update validators include: the installment
 * amounts plus the commission must add up exactly to the loan amount.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators
{
    public class LoanValidator : AbstractValidator<LoanCommandDto>
    {
        public LoanValidator(ITranslate translate)
        {
            RuleFor(command => command)
                .Custom((command, context) =>
                {
                    // Example: for a loan of 10,000,000 with a commission of 400,000, the rule
                    // passes only if the installments total 9,600,000.
                    if (command.Installments.Sum(x => x.Amount) + command.CommissionAmount.ToLong() != command.LoanAmount)
                    {
                        context.AddFailure(translate.GetValue("مبلغ وام با جمع مبالغ اقساط برابر نیست"));
                    }
                });
        }
    }
}
