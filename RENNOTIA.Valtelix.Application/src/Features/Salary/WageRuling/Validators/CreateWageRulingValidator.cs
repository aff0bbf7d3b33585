/*
 * Validates a CreateWageRulingCommand only by pulling in every rule of WageRulingValidator through
 * Include, so creating a wage ruling is checked by the same shared rules that the update validator
 * also includes.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators
{
    public class CreateWageRulingValidator : AbstractValidator<CreateWageRulingCommand>
    {
        public CreateWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            this.Include(new WageRulingValidator(unitOfWorkContext, translate));
        }
    }
}
