/*
 * Validates an insurance job update. A positive code must match a stored insurance job, which is
 * checked asynchronously through the repository, and the shared insurance job rules are applied as
 * well.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public sealed class UpdateInsuranceJobCommandValidator : AbstractValidator<UpdateInsuranceJobCommand>
{
    public UpdateInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The unit of work is taken once, when the validator is built, and captured by the rule,
        // so every run of this instance queries through it.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();


        // Existence is checked only for a positive code, while the shared name and insurance-code
        // rules apply in every case.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, _) =>
                {
                    var exists = await unitOfWork.InsuranceJobRepository.IsEntityExistsAsync(code);

                    if (!exists)
                    {
                        context.AddFailure(translate.GetValue("کد شغل بیمه وجود ندارد"));
                    }
                });
        });

        Include(new InsuranceJobCommandValidator(translate));
    }
}
