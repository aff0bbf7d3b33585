/*
 * Holds the shared name rules used by both the create and update position validators. Name must be
 * non-empty and no longer than 100 characters, and each breach carries its own translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Validators
{
    public class OrganizationalPositionValidator : AbstractValidator<OrganizationalPositionParamDto>
    {
        public OrganizationalPositionValidator(ITranslate translate)
        {
            // A whitespace-only name fails NotEmpty, while a 101-character name passes NotEmpty
            // and fails MaximumLength.
            RuleFor(c => c.Name)
                .NotEmpty()
                .WithMessage(translate.GetValue("نام پست سازمانی وارد نشده است"))
                .MaximumLength(100)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام پست سازمانی بیش از حد مجاز است"));
        }
    }
}
