/*
 * Checks that a workshop can be deleted. Its code must be non-empty, and no wage ruling may
 * reference it, which is checked through the wage ruling repository.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators;

public class DeleteWorkshopValidator : AbstractValidator<DeleteWorkshopCommand>
{
    public DeleteWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("کد کارگاه وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, token) =>
                    {
                        if (await unitOfWork.WageRulingRepository.HasLinkWorkshopAsync(code))
                            context.AddFailure(translate.GetValue("برای کارگاه حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                    });
            });
    }
}
