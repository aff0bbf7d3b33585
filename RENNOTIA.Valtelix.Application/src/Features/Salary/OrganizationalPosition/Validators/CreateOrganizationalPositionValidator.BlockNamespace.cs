/*
 * Validates a create-position command using only the shared name rules from
 * OrganizationalPositionValidator: the name must be non-empty and at most 100 characters.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators
{
    public class CreateOrganizationalPositionValidator : AbstractValidator<CreateOrganizationalPositionCommand>
    {
        public CreateOrganizationalPositionValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            Include(new OrganizationalPositionValidator(translate));
        }
    }
}
