/*
 * Validates the create-capitalist command by adding a code-uniqueness check to the shared
 * CapitalistValidator rules. The unit of work is taken once, when the validator is built, and is
 * reused by the async check.
 */
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators;

public class CreateCapitalistValidator : AbstractValidator<CreateCapitalistCommand>
{
    public CreateCapitalistValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The repository lookup runs only when Code converts to a positive number, with -1 given
        // to ToLong as the fallback, so a zero or non-positive result skips the duplicate check.
        When(c => c.Code.ToLong(-1) > 0, () =>
        {
            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, token) =>
                {
                    // Code is read with .Value only inside the When guard above, which has already
                    // required a positive value.
                    if (await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code.Value))
                        context.AddFailure(translate.GetValue("کد تنخواه دار تکراری است"));
                });
        });

        Include(new CapitalistValidator(translate));
    }

}
