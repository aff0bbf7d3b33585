/*
 * Validates CreateLoanTypeCommand by including only the shared LoanTypeValidator rules, so Name
 * must be non-empty and the optional Code goes unchecked.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators;

public class CreateLoanTypeValidator : AbstractValidator<CreateLoanTypeCommand>
{
    public CreateLoanTypeValidator(ITranslate translate)
    {
        Include(new LoanTypeValidator(translate));
    }
}
