/*
 * Shared rule set for correspondent group input: Name must not be empty, or a translated message
 * is reported. The create and update validators pull it in through Include.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;

public class CorrespondentGroupValidator : AbstractValidator<CorrespondentGroupParamDto>
{
    public CorrespondentGroupValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام گروه اشخاص را وارد کنید"));
    }
}
