/*
 * Validates an update-workshop command. A positive code must belong to an existing workshop, and
 * every shared WorkshopValidator field rule also applies to the command.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators;

public class UpdateWorkshopValidator : AbstractValidator<UpdateWorkshopCommand>
{
    public UpdateWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Non-positive codes skip the existence lookup but still fail the shared length rule. For
        // example, 0 becomes "0", which is one character long.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code)
                .CustomAsync(async (code, context, token) =>
                {
                    if (!await unitOfWork.WorkshopRepository.IsEntityExistsAsync(code))
                        context.AddFailure(translate.GetValue("کد کارگاه وجود ندارد"));
                });
        });

        Include(new WorkshopValidator(translate));
    }
}
