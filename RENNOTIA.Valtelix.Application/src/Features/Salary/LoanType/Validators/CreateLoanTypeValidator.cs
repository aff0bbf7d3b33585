/*
 * Validates CreateLoanTypeCommand only by including the shared LoanTypeValidator rule that Name
 * must not be empty. The optional Code is not checked.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators
{
    public class CreateLoanTypeValidator : AbstractValidator<CreateLoanTypeCommand>
    {
        public CreateLoanTypeValidator(ITranslate translate)
        {
            Include(new LoanTypeValidator(translate));

          
        }
    }
}
