using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators;

/// <summary>
/// Validator for the <see cref="Commands.DeleteOrganizationalPositionCommand"/>.
/// Ensures that all required fields are present and valid before deleting an organizational position.
/// </summary>
public class DeleteOrganizationalPositionValidator
    : AbstractValidator<Commands.DeleteOrganizationalPositionCommand>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteOrganizationalPositionValidator"/> class.
    /// Defines validation rules for deleting an organizational position in the Valtelix application.
    /// </summary>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public DeleteOrganizationalPositionValidator(ITranslate translate)
    {
        // This is the only delete rule: the code must be above zero. No database lookup is made at
        // this stage.
        RuleFor(c => c.Code).GreaterThan(0)
            .WithMessage(translate.GetValue("کد پست سازمانی وارد نشده است"));
    }
}
