/*
 * Validates a create-loan command using only the shared loan rule from LoanValidator, which
 * requires the installment amounts plus the commission to equal the loan amount.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators
{
    public class CreateLoanValidator : AbstractValidator<CreateLoanCommand>
    {
        public CreateLoanValidator(ITranslate translate)
        {
            Include(new LoanValidator(translate));
        }
    }
}
