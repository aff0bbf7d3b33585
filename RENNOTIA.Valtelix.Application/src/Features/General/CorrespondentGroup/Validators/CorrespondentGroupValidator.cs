/*
 * Requires a non-empty correspondent group name and reports a translated message otherwise; the
 * create and update validators include it as their shared rule.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Validators;
public class CorrespondentGroupValidator : AbstractValidator<CorrespondentGroupParamDto>
{
    public CorrespondentGroupValidator(ITranslate translate)
    {

        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام گروه اشخاص را وارد کنید"));
    }
}
