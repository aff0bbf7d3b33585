/*
 * Validates CreateInsuranceJobCommand. When Code converts to a positive int, the repository is
 * queried asynchronously, and an existing code fails with a translated duplicate message. Name and
 * insurance code rules come from the included InsuranceJobCommandValidator.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Validators;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public sealed class CreateInsuranceJobCommandValidator : AbstractValidator<CreateInsuranceJobCommand>
{
    public CreateInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitofWork = unitOfWorkContext.GetUnitOfWork();


        When(c => c.Code.ToInt() > 0, () =>
        {
            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, _) =>
                {
                    var exists = await unitofWork.InsuranceJobRepository.IsEntityExistsAsync(code!.Value);

                    if (exists)
                    {
                        context.AddFailure(translate.GetValue("کد شغل بیمه تکراری است"));
                    }
                });
        });

        // Include applies the shared Name and InsuranceCode rules to this command as well.
        Include(new InsuranceJobCommandValidator(translate));
    }
}
