/*
 * Validates a delete command: the code must be present, and an education type that a wage ruling
 * still links to cannot be deleted.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.EducationType.Validators;

public class DeleteEducationTypeValidator : AbstractValidator<DeleteEducationTypeCommand>
{
    public DeleteEducationTypeValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Cascade Stop with DependentRules means the link lookup runs only after NotEmpty passes,
        // so an empty or default code gives a single failure and makes no repository call.
        RuleFor(c => c.Code).Cascade(CascadeMode.Stop).NotEmpty()
            .WithMessage(translate.GetValue("کد تحصیلات وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    if (await unitOfWork.WageRulingRepository.HasLinkEducationTypeAsync(code))
                        context.AddFailure(translate.GetValue("برای تحصیلات حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                });
            });
    }
}
