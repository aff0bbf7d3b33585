/*
 * Lets create commands reuse the shared bulletin rules through Include, which requires
 * CreateBulletinCommand to be a BulletinParamDto.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Validators;

public class CreateBulletinValidator : AbstractValidator<CreateBulletinCommand>
{
    public CreateBulletinValidator(ITranslate translate)
    {
        Include(new BulletinValidator(translate));
    }
}
