using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators;

/// <summary>
/// Validator for the <see cref="Commands.CreateOrganizationalPositionCommand"/>.
/// Ensures that all required fields are present and valid before creating a new organizational position.
/// </summary>
public class CreateOrganizationalPositionValidator
    : AbstractValidator<Commands.CreateOrganizationalPositionCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CreateOrganizationalPositionValidator"/> class.
    /// Defines validation rules for creating a new organizational position in the Valtelix application.
    /// </summary>
    /// <param name="unitOfWorkContext">
    /// The unit of work context used to access the underlying repository and database operations.
    /// </param>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public CreateOrganizationalPositionValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // All create rules come from the shared OrganizationalPositionValidator, so a name rule
        // changed there applies to create and update alike. No code rule is added here.
        Include(new OrganizationalPositionValidator(translate));
    }
}
