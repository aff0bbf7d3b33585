/*
 * Validates bulletin creation by including every BulletinValidator rule, which compiles because
 * the command derives from BulletinParamDto.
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
