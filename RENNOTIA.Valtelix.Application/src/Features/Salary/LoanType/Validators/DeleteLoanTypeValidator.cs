/*
 * Guards loan type deletion with two rules on Code: it must be greater than zero, and no loan may
 * still reference that type.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators
{
    public class DeleteLoanTypeValidator : AbstractValidator<DeleteLoanTypeCommand>
    {
        public DeleteLoanTypeValidator(IUnitOfWorkContext unitOfWorkContext , ITranslate translate)
        {
            // CascadeMode.Stop skips the async linked-loan lookup when the code is zero or
            // negative. For example, a Code of 0 gets one failure and causes no repository call.
            RuleFor(p => p.Code)
                .Cascade(CascadeMode.Stop)
                .GreaterThan(0).WithMessage(translate.GetValue("کد نوع وام وارد نشده است"))
                .CustomAsync(async (code, context, token) =>
                {
                    // When a loan still uses this type, a failure is added through the context
                    // instead of returning false, so the translated message is attached directly.
                    var hasLinkedLoan = await unitOfWorkContext.GetUnitOfWork().LoanRepository.HasLinkLoanTypeAsync(code);
                    if (hasLinkedLoan)
                    {
                        context.AddFailure(translate.GetValue("نوع وام در تعریف وام استفاده شده امکان حذف وجود ندارد"));
                    }
                });

        }
    }
}
