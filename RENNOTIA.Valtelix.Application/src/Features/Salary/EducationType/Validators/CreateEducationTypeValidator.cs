/*
 * Validates a create command: a supplied code must not already exist, and the shared name and
 * tax-code rules always apply.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Validators;

public class CreateEducationTypeValidator : AbstractValidator<CreateEducationTypeCommand>
{
    public CreateEducationTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The uniqueness lookup runs only when Code converts to a value above zero, so a create
        // command with no code or a zero code skips the repository call.
        When(c => c.Code.ToShort() > 0, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if (await unitOfWork.EducationTypeRepository.IsEntityExistsAsync(code!.Value))
                    context.AddFailure(translate.GetValue("کد تحصیلات تکراری است"));
            });
        });

        Include(new EducationTypeValidator(translate));
    }
}
