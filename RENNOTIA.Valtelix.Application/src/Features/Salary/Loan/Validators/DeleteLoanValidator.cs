using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using System;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators;

/// <summary>
/// Validator for the <see cref="Commands.DeleteLoanCommand"/>.
/// Ensures that installments have not been paid before allowing loan deletion.
/// </summary>
public class DeleteLoanValidator
    : AbstractValidator<Commands.DeleteLoanCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteLoanValidator"/> class.
    /// Defines validation rules for deleting a loan in the Valtelix application.
    /// </summary>
    /// <param name="unitOfWorkContext">
    /// The unit of work context used to access the underlying repository and database operations.
    /// </param>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public DeleteLoanValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Fetched once when the validator is built and reused by every run of this instance.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(command => command)
            .CustomAsync(async (command, context, token) =>
            {
                // Paid state is read from the stored loan, not from the command.
                var loan = await unitOfWork.LoanRepository.GetAsync(command.Code);
                // A single paid installment blocks deletion, and a loan with no installments
                // passes.
                if (loan.Installments.Any(x => x.IsPaid))
                {
                    context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان حذف وجود ندارد"));
                }
            });
    }
}
