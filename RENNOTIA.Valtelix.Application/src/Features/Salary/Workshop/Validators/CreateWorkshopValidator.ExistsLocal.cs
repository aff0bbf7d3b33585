/*
 * Rejects a workshop creation command whose positive code already exists in the workshop
 * repository, adding a translated duplicate failure, and then applies the shared workshop rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators;

public class CreateWorkshopValidator : AbstractValidator<CreateWorkshopCommand>
{
    public CreateWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Codes of zero or below skip the repository lookup entirely, so a command with Code 0
        // runs no existence query.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                var exists = await unitOfWork.WorkshopRepository.IsEntityExistsAsync(code);
                if (exists)
                {
                    context.AddFailure(translate.GetValue("کد کارگاه تکراری است"));
                }
            });
        });

        // Include merges every WorkshopValidator rule into this validator, so both sets are
        // checked in one validation pass.
        Include(new WorkshopValidator(translate));
    }
}
