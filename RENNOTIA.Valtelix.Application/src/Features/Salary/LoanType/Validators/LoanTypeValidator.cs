/*
 * Holds the rule shared by the create and update loan type validators: Name from LoanTypeParamDto
 * must not be empty. A translated message is reported when it is.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.LoanType;

namespace RENNOTIA.Valtelix.Application.Features.Salary.LoanType.Validators
{
    public class LoanTypeValidator : AbstractValidator<LoanTypeParamDto>
    {
        public LoanTypeValidator(ITranslate translate)
        {

            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("عنوان نوع وام وارد نشده است"));
        }



    }
}
