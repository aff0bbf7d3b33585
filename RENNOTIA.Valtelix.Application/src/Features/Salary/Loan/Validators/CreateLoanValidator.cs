using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators;

/// <summary>
/// Validator for the <see cref="Commands.CreateLoanCommand"/>.
/// Ensures that all required fields are present, valid, and conform to business rules before creation.
/// </summary>
public class CreateLoanValidator : AbstractValidator<Commands.CreateLoanCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CreateLoanValidator"/> class.
    /// Defines validation rules for creating a new loan in the Valtelix application.
    /// </summary>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public CreateLoanValidator(ITranslate translate)
    {
        // Creation has no paid-installment checks. It uses only the shared sum rule, under which
        // installments plus commission must equal the loan amount.
        Include(new LoanValidator(translate));
    }
}
