/*
 * Validates capitalist creation. A code given by the caller is checked for duplicates in the
 * repository, and all of CapitalistValidator's shared rules are then added through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators
{
    public class CreateCapitalistValidator : AbstractValidator<CreateCapitalistCommand>
    {
        public CreateCapitalistValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The duplicate lookup is guarded, so it runs only when Code.ToLong(-1) is positive.
            // Other codes add no failure from this block.
            When(c => c.Code.ToLong(-1) > 0, () =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    // A hit means the code is already taken. A failure is added rather than
                    // thrown, so the included rules still report their own failures.
                    if (await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code.Value))
                    {
                        context.AddFailure(translate.GetValue("کد تنخواه دار تکراری است"));
                    }
                });
            });
            Include(new CapitalistValidator(translate));
        }
    }
}
