using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators;

/// <summary>
/// Validator for the <see cref="OrganizationalPositionParamDto"/>.
/// Ensures that all required fields are present and valid before processing an organizational position.
/// </summary>
public class OrganizationalPositionValidator
    : AbstractValidator<OrganizationalPositionParamDto>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="OrganizationalPositionValidator"/> class.
    /// Defines validation rules for organizational positions in the Valtelix application.
    /// </summary>
    /// <param name="translate">
    /// The translation service used to localize validation error messages.
    /// </param>
    public OrganizationalPositionValidator(ITranslate translate)
    {
        #region Properties
        // The name must be non-empty and at most 100 characters. NotEmpty also rejects null and
        // whitespace-only names, and a 101-character name fails only the length rule, with its own
        // message.
        RuleFor(c => c.Name)
            .NotEmpty()
            .WithMessage(translate.GetValue("نام پست سازمانی وارد نشده است"))
            .MaximumLength(100)
            .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام پست سازمانی بیش از حد مجاز است"));
        #endregion
    }
}
