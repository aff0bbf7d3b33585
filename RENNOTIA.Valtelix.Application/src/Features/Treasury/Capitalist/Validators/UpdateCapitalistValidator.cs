/*
 * Validates a Capitalist update. The code must be non-zero and must belong to an existing record,
 * and the shared CapitalistValidator rules are added to the same command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators;

public class UpdateCapitalistValidator : AbstractValidator<UpdateCapitalistCommand>
{
    public UpdateCapitalistValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(
                () =>
                {
                    // Runs only after NotEmpty succeeds, so a zero code never reaches
                    // IsEntityExistsAsync.
                    RuleFor(c => c.Code)
                    .CustomAsync(
                        async (code, context, token) =>
                        {
                            if (!await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code))
                            {
                                context.AddFailure(translate.GetValue("تنخواه دار وجود ندارد"));
                            }
                        });
                });

        // Include applies CapitalistValidator's rules to this command regardless of the outcome of
        // the code checks above.
        Include(new CapitalistValidator(translate));
    }
}
