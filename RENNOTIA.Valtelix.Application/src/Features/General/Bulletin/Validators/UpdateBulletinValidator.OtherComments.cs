/*
 * Checks a bulletin update. The code must be greater than zero, and the shared bulletin rules must
 * also pass.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators
{
    public class UpdateBulletinValidator : AbstractValidator<UpdateBulletinCommand>
    {
        public UpdateBulletinValidator(ITranslate translate)
        {
            RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد اعلان وارد نشده است"));

            // Include applies every rule from the shared bulletin validator to this command as
            // well.
            Include(new BulletinValidator(translate));
        }
    }
}
