/*
 * Holds the field rules for workshop parameters, which UpdateWorkshopValidator includes. Each rule
 * reports its failure with a message passed through translate.GetValue. Code is checked by the
 * length of its text. Name, CorrespondentCode and InsuranceSubsidiaryAccountCode are required, and
 * several text fields have length caps.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Validators
{
    public class WorkshopValidator : AbstractValidator<WorkshopParamDto>
    {
        public WorkshopValidator(ITranslate translate)
        {
            RuleFor(c => c.Code)
                .Custom((code, context) =>
                {
                    // The length is measured on Code's text form and must be 8 to 10 characters.
                    // For example, 12345678 passes, while 1234567 (7 characters) and 12345678901
                    // (11 characters) fail.
                    if (code.ToString().Length < 8 || code.ToString().Length > 10)
                    {
                        context.AddFailure(translate.GetValue("کد کارگاه را درست وارد نمایید"));
                    }
                });

            // Each WithMessage replaces the text of the step just before it. Here one message
            // covers a missing Name and another covers a Name longer than 500 characters.
            RuleFor(c => c.Name).NotEmpty()
                .WithMessage(translate.GetValue("نام کارگاه وارد نشده است"))
                .MaximumLength(500)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای نام کارگاه بیش از حد مجاز است"));

            RuleFor(c => c.CorrespondentCode).NotEmpty()
                .WithMessage(translate.GetValue("مسئول کارگاه درست وارد نشده است"));

            RuleFor(c => c.InsuranceSubsidiaryAccountCode).NotEmpty()
                .WithMessage(translate.GetValue("حساب معین شرکت بیمه درست وارد نشده است"));

            // Tel, Address, InsuranceBranchCode and Summary are optional. MaximumLength lets null
            // and empty values through and caps only their length, at 50, 500, 50 and 50
            // characters respectively.
            RuleFor(c => c.Tel).MaximumLength(50)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای تلفن بیش از حد مجاز است"));

            RuleFor(c => c.Address).MaximumLength(500)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای ادرس بیش از حد مجاز است"));

            RuleFor(c => c.InsuranceBranchCode).MaximumLength(50)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای کد شعبه تامین اجتماعی بیش از حد مجاز است"));

            RuleFor(c => c.Summary).MaximumLength(50)
                .WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیش از حد مجاز است"));
        }
    }
}
