/*
 * Holds the rules that tax-rate create and update validation both include: the start and end
 * year-month values and the summary. Each year-month must exceed 130001, be six characters long
 * and end in a month from 01 to 12, and the summary may have at most 500 characters.
 * FluentValidation runs every rule, so one bad value can fail both a range rule and the custom
 * rule.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators
{
    public class TaxRateValidator : AbstractValidator<TaxRateParamDto>
    {
        public TaxRateValidator(ITranslate translate)
        {
            RuleFor(c => c.StartYearMonth)
                .GreaterThan(130001).WithMessage(translate.GetValue("سال ماه شروع درست وارد نشده"));

            RuleFor(c => c.EndYearMonth)
                .GreaterThan(130001).WithMessage(translate.GetValue("سال ماه پایان درست وارد نشده"));

            RuleFor(c => c)
            .Custom((c, context) =>
            {
                // Within this custom rule, a length failure returns at once, so no later length or
                // month check runs and only that one failure is added here.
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


                // The month is the last two characters, so 140213 gives 13 and fails while 140207
                // gives 7 and passes. The month checks don't return early, so the start and end
                // month failures can both be reported.
                var startMonth = c.StartYearMonth.ToStringEmpty().Right(2).ToInt(-1);
                if (startMonth < 1 || startMonth > 12)
                {
                    context.AddFailure(translate.InsurRateStartMonthNotEnteredCorrectly);
                }

                var endMonth = c.EndYearMonth.ToStringEmpty().Right(2).ToInt(-1);
                if (endMonth < 1 || endMonth > 12)
                {
                    context.AddFailure(translate.InsurRateEndMonthNotEnteredCorrectly);
                }
            });

            RuleFor(c => c.Summary)
                .MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیش از حد مجاز است"));
        }
    }
}
