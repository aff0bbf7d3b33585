/*
 * Validates an UpdateWageRulingCommand only by including WageRulingValidator's rules, so update
 * checks stay identical to those used when creating a wage ruling.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Validators
{
    public class UpdateWageRulingValidator : AbstractValidator<UpdateWageRulingCommand>
    {
        public UpdateWageRulingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

            this.Include(new WageRulingValidator(unitOfWorkContext, translate));
        }
    }
}
