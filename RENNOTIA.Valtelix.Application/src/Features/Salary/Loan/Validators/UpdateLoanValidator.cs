using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using System;
using System.Linq;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators;

/// <summary>
/// Validator for the <see cref="Commands.UpdateLoanCommand"/>.
/// Ensures that paid installments cannot be modified.
/// </summary>
public class UpdateLoanValidator
    : AbstractValidator<Commands.UpdateLoanCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateLoanValidator"/> class.
    /// Defines validation rules for updating a loan in the Valtelix application.
    /// </summary>
    /// <param name="unitOfWorkContext">
    /// The unit of work context used to access the underlying repository and database operations.
    /// </param>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public UpdateLoanValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(command => command)
            .CustomAsync(async (command, context, token) =>
            {
                // The stored loan is the baseline that every paid-state comparison below is made
                // against.
                var loan = await unitOfWork.LoanRepository.GetAsync(command.Code);

                // Here an installment counts as paid when it is linked to a wage receipt or marked
                // as a manual payment.
                var paidInstallments = loan.Installments.Where(x => x.WageReceiptCode != null || x.IsManualPayment);
                // With no paid installments, every field may change and only the shared sum rule
                // applies.
                if (paidInstallments.Any()){
                    foreach (var item in paidInstallments)
                    {
                        // Paid installments are matched by Code. Leaving one out of the command,
                        // or changing its amount or date, fails.
                        var installmentAmount = command.Installments.FirstOrDefault(x => x.Code == item.Code);
                        if (installmentAmount == null || installmentAmount.Amount != item.Amount || installmentAmount.DateLocal != item.DateLocal)
                        {
                            // One failure is added for each changed paid installment, so the same
                            // message can appear more than once.
                            context.AddFailure(translate.GetValue("امکان ویرایش قسط پرداخت شده وجود ندارد"));
                        }
                    }
                    // Once anything is paid, the employee, loan amount, start date, commission and
                    // loan type are frozen, and each change adds its own failure.
                    if (loan.Loan.PersonnelCode != command.PersonnelCode)
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش کارمند وجود ندارد"));
                    }
                    if (loan.Loan.LoanAmount != command.LoanAmount)
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش مبلغ وام وجود ندارد"));
                    }
                    if (loan.Loan.StartDateLocal != command.StartDateLocal)
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش تاریخ شروع اقساط وجود ندارد"));
                    }
                    if (loan.Loan.CommissionAmount != command.CommissionAmount)
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش مبلغ کارمزد وام وجود ندارد"));
                    }
                    if (loan.Loan.LoanTypeCode != command.LoanTypeCode)
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان ویرایش نوع وام وجود ندارد"));
                    }
                }
            });

        // The sum rule also runs, independently of the paid checks, so a single edit can collect
        // failures from both.
        Include(new LoanValidator(translate));
    }
}
