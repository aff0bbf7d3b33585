/*
 * Validates bulletin delete requests by checking the code alone.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators;

public class DeleteBulletinValidator : AbstractValidator<DeleteBulletinCommand>
{
    public DeleteBulletinValidator(ITranslate translate)
    {
        // GreaterThan(0) rejects both 0, the unset default, and negative codes.
        RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد اعلان وارد نشده است"));
    }
}
