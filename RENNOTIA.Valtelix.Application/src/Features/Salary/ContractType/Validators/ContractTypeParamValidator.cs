/*
 * Holds the Name rules shared by the create and update validators. Name must not be empty and may
 * be at most 500 characters, so a 500-character name passes and a 501-character name fails.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using FluentValidation;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractType.Validators;

public class ContractTypeParamValidator : AbstractValidator<ContractTypeParamDto>
{
    public ContractTypeParamValidator(ITranslate translate)
    {
        RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام نوع قرارداد وارد نشده است"))
                                    .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام نوع قرارداد بیش از حد مجاز است"));
    }
}
