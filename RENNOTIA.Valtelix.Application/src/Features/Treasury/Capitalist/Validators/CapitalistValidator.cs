/*
 * Declares the FluentValidation rules shared by capitalist requests. Every failure message is
 * fetched through ITranslate inside the constructor, so the text is fixed when the validator
 * instance is built, not when it runs.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Validators
{
    public class CapitalistValidator : AbstractValidator<CapitalistParamDto>
    {
        public CapitalistValidator(ITranslate translate)
        {

            // Name fails NotEmpty when null, empty or whitespace, and fails separately when it is
            // longer than 300 characters. A 301-character name reports only the length failure.
            RuleFor(c => c.Name).NotEmpty().WithMessage(translate.GetValue("نام تنخواه دار درست وارد نشده است")).MaximumLength(300).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای شرح تنخواه دار بیشتر از حد مجاز است"));
            // GreaterThan(0) rejects both 0 and negative codes. The same rule applies to
            // SubsidiaryAccountCode and TypeCode below.
            RuleFor(c => c.CorrespondentCode).GreaterThan(0).WithMessage(translate.GetValue("طرف حساب تنخواه دار درست وارد نشده است"));
            RuleFor(c => c.SubsidiaryAccountCode).GreaterThan(0).WithMessage(translate.GetValue("حساب معین تنخواه دار درست وارد نشده است"));
            RuleFor(c => c.Summary).MaximumLength(512).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات تنخواه دار بیشتر از حد مجاز است"));
            // Users fails when it is null or empty.
            RuleFor(c => c.Users).NotEmpty().WithMessage(translate.GetValue("کاربران مجاز وارد نشده است"));
            RuleFor(c => c.TypeCode).GreaterThan(0).WithMessage(translate.GetValue("نوع تنخواه دار وارد نشده است"));
        }
    }

}
