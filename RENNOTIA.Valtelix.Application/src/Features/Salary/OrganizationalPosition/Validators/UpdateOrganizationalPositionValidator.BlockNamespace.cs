/*
 * Validates an update-position command using only the shared name rules from
 * OrganizationalPositionValidator. The code has no rule here, whereas deletion requires a code
 * above zero.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators
{
    public class UpdateOrganizationalPositionValidator : AbstractValidator<UpdateOrganizationalPositionCommand>
    {
        public UpdateOrganizationalPositionValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {

            Include(new OrganizationalPositionValidator(translate));

        }
    }
}
