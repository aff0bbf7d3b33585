/*
 * Validates loan type updates. Code must be above zero, and only when it is does a lookup confirm
 * the record exists; the included name rule runs regardless of the Code checks.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators;

public class UpdateLoanTypeValidator : AbstractValidator<UpdateLoanTypeCommand>
{
    public UpdateLoanTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد نوع وام وارد نشده است")).DependentRules(() =>
        {
            // Because this rule sits inside DependentRules, a Code such as 0 never triggers the
            // GetAsync call; a null result fails with a not-found message.
            RuleFor(p => p.Code).MustAsync(async (code, token) =>
            {
                var record = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAsync(code);

                return record != null;
            }).WithMessage(translate.GetValue("نوع وام وجود ندارد"));
        });

        Include(new LoanTypeValidator(translate));
    }
}
