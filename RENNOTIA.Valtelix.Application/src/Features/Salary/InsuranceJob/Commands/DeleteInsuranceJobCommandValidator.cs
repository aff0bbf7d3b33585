/*
 * Validates DeleteInsuranceJobCommand in two stages. First Code must be non-empty. Only if that
 * passes is the WageRulingRepository asked whether a wage ruling links to this insurance job, and
 * a link fails with a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.InsuranceJob.Commands;

public sealed class DeleteInsuranceJobCommandValidator  : AbstractValidator<DeleteInsuranceJobCommand>
{
    public DeleteInsuranceJobCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c=>c.Code)
            .Cascade(CascadeMode.Stop)
            .NotEmpty().WithMessage(translate.GetValue("کد شغل بیمه وارد نشده است"))
            .DependentRules(() =>
            {
                RuleFor(c => c.Code)
                    .CustomAsync(async (code, context, _) =>
                    {

                        if (await unitOfWork.WageRulingRepository.HasLinkInsuranceJobAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای شغل بیمه حکم حقوقی ثبت شده امکان حذف وجود ندارد"));;
                        }
                    });
            });

    }
}
