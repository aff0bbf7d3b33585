/*
 * Validates UpdateLoanTypeCommand. Code must be positive and must name an existing loan type, and
 * the shared LoanTypeValidator adds the non-empty Name rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators
{
    public class UpdateLoanTypeValidator : AbstractValidator<UpdateLoanTypeCommand>
    {
        public UpdateLoanTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            RuleFor(p => p.Code)
                  .GreaterThan(0).WithMessage(translate.GetValue("کد نوع وام وارد نشده است"))
                  .DependentRules(() =>
                  {
                      // Because it sits under DependentRules, the existence lookup runs only when
                      // the GreaterThan check passed. A Code of 0 therefore yields one failure and
                      // no repository call, while a positive code with no stored row fails here.
                      RuleFor(p => p.Code).MustAsync(async (code, token) =>
                      {
                          var entity = await unitOfWorkContext.GetUnitOfWork().LoanTypeRepository.GetAsync(code);

                          return entity != null;

                      }).WithMessage(translate.GetValue("نوع وام وجود ندارد"));
                  });

            // Include adds the Name rule independently of the Code rules, so a bad code and an
            // empty name can both be reported at once.
            Include(new LoanTypeValidator(translate));
        }
    }
}
