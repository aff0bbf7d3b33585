/*
 * Validates a create-workshop command. When Code is positive, it asks the workshop repository
 * whether that code already exists and adds a translated failure if it does. The shared
 * WorkshopValidator rules are then included, so they run for every code.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;
using RENNOTIA.Shared.Common;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators;

public class CreateWorkshopValidator : AbstractValidator<CreateWorkshopCommand>
{
    public CreateWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A Code of zero or less skips the duplicate lookup entirely, so only positive codes are
        // checked against the repository.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) => 
            { 
                if (await unitOfWork.WorkshopRepository.IsEntityExistsAsync(code))
                {
                    context.AddFailure(translate.GetValue("کد کارگاه تکراری است"));
                }
            });
        });
        Include(new WorkshopValidator(translate));
    }
}
