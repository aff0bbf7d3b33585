/*
 * Validates an update command: a positive code must belong to an existing education type, and the
 * shared name and tax-code rules are included.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Validators;

public class UpdateEducationTypeValidator : AbstractValidator<UpdateEducationTypeCommand>
{
    public UpdateEducationTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A code of zero or below skips the existence lookup entirely, while the Include below
        // still applies the shared rules in every case.
        When(c => c.Code > 0, () =>
        {
            RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
            {
                if (!await unitOfWork.EducationTypeRepository.IsEntityExistsAsync(code))
                    context.AddFailure(translate.GetValue("کد تحصیلات وجود ندارد"));
            });
        });
        
        Include(new EducationTypeValidator(translate));
    }
}
