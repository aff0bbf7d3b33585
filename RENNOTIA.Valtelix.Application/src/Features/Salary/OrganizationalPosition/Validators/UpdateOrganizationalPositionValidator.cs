using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators;

/// <summary>
/// Validator for the <see cref="Commands.UpdateOrganizationalPositionCommand"/>.
/// Ensures that all required fields are present and valid before updating an organizational position.
/// </summary>
public class UpdateOrganizationalPositionValidator
    : AbstractValidator<Commands.UpdateOrganizationalPositionCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateOrganizationalPositionValidator"/> class.
    /// Defines validation rules for updating an organizational position in the Valtelix application.
    /// </summary>
    /// <param name="unitOfWorkContext">
    /// The unit of work context used to access the underlying repository and database operations.
    /// </param>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public UpdateOrganizationalPositionValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // Update reuses the shared name rules unchanged, so a name valid for create is valid for
        // update. Unlike the delete validator, the code is not range-checked here.
        Include(new OrganizationalPositionValidator(translate));
    }
}
