/*
 * Checks a workshop deletion request. The Code must not be zero. Only then is WageRulingRepository
 * asked whether any wage ruling is linked to the workshop, and such a link blocks the delete with
 * a translated failure.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators
{
    public class DeleteWorkshopValidator : AbstractValidator<DeleteWorkshopCommand>
    {
        public DeleteWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // For a numeric Code, NotEmpty rejects only the default value 0. A negative code
            // passes this step and goes on to the lookup.
            RuleFor(c => c.Code).Cascade(CascadeMode.Stop).NotEmpty()
                .WithMessage(translate.GetValue("کد کارگاه وارد نشده است"))
                .DependentRules(() =>
                {
                    // Rules declared inside DependentRules run only when the NotEmpty step above
                    // succeeded, so the database is not queried for a zero Code.
                    RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                    {
                        if (await unitOfWork.WageRulingRepository.HasLinkWorkshopAsync(code))
                        {
                            context.AddFailure(translate.GetValue("برای کارگاه حکم حقوقی ثبت شده امکان حذف وجود ندارد"));
                        }
                    });
                });
        }
    }
}
