/*
 * Holds the rule shared by the loan type create and update validators: Name must not be empty, or
 * a translated failure is reported.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators;

public class LoanTypeValidator : AbstractValidator<LoanTypeParamDto>
{
    public LoanTypeValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان نوع وام وارد نشده است"));
    }
}
