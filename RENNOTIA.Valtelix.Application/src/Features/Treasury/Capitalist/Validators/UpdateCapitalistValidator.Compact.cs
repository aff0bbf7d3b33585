/*
 * Validates an update request. It requires a non-empty code, then checks that the capitalist
 * exists, and it also applies every rule of CapitalistValidator to the shared fields.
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
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .NotEmpty().WithMessage(translate.GetValue("کد تنخواه دار وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    var isExists = await unitOfWork.CapitalistRepository.IsEntityExistsAsync(code);
                    if (!isExists)
                        context.AddFailure(translate.GetValue("تنخواه دار وجود ندارد"));
                });
            });

        // The included rules run regardless of the code check, so field errors and a missing-code
        // error can be reported together.
        Include(new CapitalistValidator(translate));
    }
}
