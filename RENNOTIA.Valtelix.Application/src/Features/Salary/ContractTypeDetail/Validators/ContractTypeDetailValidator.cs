/*
 * Checks the period and summary of a contract type detail. The start and end year-months must each
 * be six characters long, with a month part from 01 to 12. Summary is limited to 500 characters.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
using FluentValidation;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Validators
{
    public class ContractTypeDetailValidator : AbstractValidator<ContractTypeDetailParamDto>
    {
        public ContractTypeDetailValidator(ITranslate translate)
        {
            // A value of 130001 or less fails here. This rule runs separately from the custom rule
            // below, so both can report on the same value.
            RuleFor(c => c.StartYearMonth)
               .GreaterThan(130001).WithMessage(translate.GetValue("سال ماه شروع درست وارد نشده"));
            RuleFor(c => c.EndYearMonth)
               .GreaterThan(130001).WithMessage(translate.GetValue("سال ماه پایان درست وارد نشده"));
            RuleFor(c => c)
               .Custom((c, context) =>
               {
                   // A wrong start length returns at once, so the end value and both months go
                   // unchecked until the start is corrected. The same holds for a wrong end length
                   // just below.
                   if (c.StartYearMonth.ToStringEmpty().Length != 6)
                   {
                       context.AddFailure(translate.InsurRateStartYearMonthNotEnteredCorrectly);
                       return;
                   }
                   if (c.EndYearMonth.ToStringEmpty().Length != 6)
                   {
                       context.AddFailure(translate.InsurRateEndYearMonthNotEnteredCorrectly);
                       return;
                   }
                   // A month part of 00 or 13 through 99 fails; ToInt falls back to -1, which
                   // also fails this test.
                   var startMonth = c.StartYearMonth.ToStringEmpty().Right(2).ToInt(-1);
                   if (startMonth < 1 || startMonth > 12)
                   {
                       context.AddFailure(translate.InsurRateStartMonthNotEnteredCorrectly);

                   }
                   // The two month checks are independent of each other. For example, a start of
                   // 140213 and an end of 140200 add both failures, since 13 and 00 each fall
                   // outside 1 to 12.
                   var endMonth = c.EndYearMonth.ToStringEmpty().Right(2).ToInt(-1);
                   if (endMonth < 1 || endMonth > 12)
                   {
                       context.AddFailure(translate.InsurRateEndMonthNotEnteredCorrectly);

                   }


               });

            RuleFor(c => c.Summary).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات جزییات قرارداد بیش از حد مجاز است"));
        }
    }
}
