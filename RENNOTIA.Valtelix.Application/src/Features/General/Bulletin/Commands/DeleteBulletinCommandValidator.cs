/*
 * Rejects a delete request whose Code is not greater than zero, for example 0 or -3, with a
 * message looked up through ITranslate.GetValue.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands;

public sealed class DeleteBulletinCommandValidator : AbstractValidator<DeleteBulletinCommand>
{
    public DeleteBulletinCommandValidator(ITranslate translate)
    {
        RuleFor(p => p.Code)
            .GreaterThan(0)
            .WithMessage(translate.GetValue("کد اعلان وارد نشده است"));
    }
}
