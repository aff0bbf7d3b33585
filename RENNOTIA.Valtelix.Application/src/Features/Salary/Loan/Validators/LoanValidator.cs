using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System.Linq;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators;

/// <summary>
/// Validator for the <see cref="LoanCommandDto"/>.
/// Ensures that all required fields are present, valid, and conform to business rules.
/// </summary>
public class LoanValidator
    : AbstractValidator<LoanCommandDto>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LoanValidator"/> class.
    /// Defines validation rules for loans in the Valtelix application.
    /// </summary>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public LoanValidator(ITranslate translate)
    {
        RuleFor(command => command)
            .Custom((command, context) =>
            {
                // Installment amounts plus commission must equal LoanAmount exactly. For example,
                // a loan of 10,000,000 with a commission of 400,000 needs installments summing to
                // 9,600,000. With no installments, the commission alone must equal the loan.
                if (command.Installments.Sum(x => x.Amount) + command.CommissionAmount.ToLong() != command.LoanAmount)
                {
                    context.AddFailure(translate.GetValue("مبلغ وام با جمع مبالغ اقساط برابر نیست"));
                }
            });
    }
}
