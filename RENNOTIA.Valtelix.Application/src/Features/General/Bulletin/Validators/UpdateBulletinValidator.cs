/*
 * Validates bulletin update requests by requiring a positive code and applying the general
 * bulletin rules.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators;

public class UpdateBulletinValidator : AbstractValidator<UpdateBulletinCommand>
{
    public UpdateBulletinValidator(ITranslate translate)
    {
        RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد اعلان وارد نشده است"));

        // Include merges BulletinValidator's rules into this one, so both sets run in a single
        // validation.
        Include(new BulletinValidator(translate));
    }
}
