/*
 * Rejects a delete-position command whose code is zero or negative with a translated message. For
 * example, the default value 0, which is left when no code is sent, fails this rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators
{
    public class DeleteOrganizationalPositionValidator : AbstractValidator<DeleteOrganizationalPositionCommand>
    {
        public DeleteOrganizationalPositionValidator(ITranslate translate)
        {
            RuleFor(c => c.Code)
                .GreaterThan(0)
                .WithMessage(translate.GetValue("کد پست سازمانی وارد نشده است"));
        }
    }
}
