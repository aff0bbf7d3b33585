/*
 * Rejects a bulletin delete whose code is zero or negative, using a translated message.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators
{
    public class DeleteBulletinValidator : AbstractValidator<DeleteBulletinCommand>
    {
        public DeleteBulletinValidator(ITranslate translate)
        {
            RuleFor(p => p.Code).GreaterThan(0).WithMessage(translate.GetValue("کد اعلان وارد نشده است"));
        }
    }
}
