/*
 * Validates a workshop update in two parts. When Code is positive, it must already exist in
 * WorkshopRepository. All field rules come from WorkshopValidator through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators
{
    public class UpdateWorkshopValidator : AbstractValidator<UpdateWorkshopCommand>
    {
        public UpdateWorkshopValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // A Code of 0 or less skips the existence check. Zero is still rejected by the length
            // rule in WorkshopValidator, because "0" has one character.
            When(c => c.Code > 0, () =>
            {
                RuleFor(c => c.Code).CustomAsync(async (code, context, token) =>
                {
                    if ( !await unitOfWork.WorkshopRepository.IsEntityExistsAsync(code))
                    {
                        context.AddFailure(translate.GetValue("کد کارگاه وجود ندارد"));
                    }
                });
            });

            this.Include(new WorkshopValidator(translate));
        }
    }
}
