/*
 * Declares the FluentValidation validator for CreateClubGroupSettingCommand. It takes the
 * unit-of-work context, the translation helper and the token helper as constructor dependencies
 * for any rules it sets.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Commands;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupSetting.Validators
{
    public class CreateClubGroupSettingValidator : AbstractValidator<CreateClubGroupSettingCommand>
    {
        public CreateClubGroupSettingValidator(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            ITokenHelper tokenHelper)
        {
            
        }
    }
}
