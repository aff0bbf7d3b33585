/*
 * Blocks deleting a loan once any of its installments is paid, either through a wage receipt code
 * or as a manual payment. The loan is loaded from the repository inside an async rule, so this
 * validator has to be run with asynchronous validation.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Loan.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Loan.Validators
{
    public class DeleteLoanValidator : AbstractValidator<DeleteLoanCommand>
    {
        public DeleteLoanValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            // The unit of work is taken once, when the validator is built, and every later
            // validation run uses that same instance.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            RuleFor(command => command)
                .CustomAsync(async (command, context, token) =>
                {
                    var loan = await unitOfWork.LoanRepository.GetAsync(command.Code);

                    if (loan.Installments.Any(x => x.WageReceiptCode.HasValue || x.IsManualPayment))
                    {
                        context.AddFailure(translate.GetValue("به دلیل وجود قسط پرداخت شده امکان حذف وجود ندارد"));
                    }
                });
        }
    }
}
