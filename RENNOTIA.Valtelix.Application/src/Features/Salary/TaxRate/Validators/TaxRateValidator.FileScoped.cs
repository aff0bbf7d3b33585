/*
 * Checks the shared tax-rate parameters: both year-month values must be above 130001, have six
 * characters and end in a month from 01 to 12, and Summary may hold at most 500 characters. The
 * two GreaterThan rules, the custom rule and the Summary rule run independently, so one value can
 * raise failures from more than one of them.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Validators;

public class TaxRateValidator : AbstractValidator<TaxRateParamDto>
{
    public TaxRateValidator(ITranslate translate)
    {
        RuleFor(c => c.StartYearMonth).GreaterThan(130001).WithMessage(translate.GetValue("سال ماه شروع درست وارد نشده"));
        RuleFor(c => c.EndYearMonth).GreaterThan(130001).WithMessage(translate.GetValue("سال ماه پایان درست وارد نشده"));
        // Inspects the whole object so the length and month checks can report their own translated
        // messages and stop early.
        RuleFor(c => c).Custom((c, context) =>
        {
            // Returning on the first bad length means a wrong end length is not reported while the
            // start length is also wrong, and the month checks run only when both values have six
            // characters; for example, 1402011 passes the GreaterThan rule but fails here.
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
            // The last two digits are the month. 140213 and 140200 fail.
            var startMonth = c.StartYearMonth.ToStringEmpty().Right(2).ToInt(-1);
            // No return after a month failure, so a bad start month and a bad end month are both
            // reported; the -1 passed to ToInt is below 1 and so fails this range check.
            if (startMonth < 1 || startMonth > 12)
                context.AddFailure(translate.InsurRateStartMonthNotEnteredCorrectly);
            var endMonth = c.EndYearMonth.ToStringEmpty().Right(2).ToInt(-1);
            if (endMonth < 1 || endMonth > 12)
                context.AddFailure(translate.InsurRateEndMonthNotEnteredCorrectly);
        });
        // A null Summary is not rejected by MaximumLength; only text longer than 500 characters
        // fails.
        RuleFor(c => c.Summary).MaximumLength(500).WithMessage(translate.GetValue("تعداد کاراکترهای وارد شده برای توضیحات بیش از حد مجاز است"));
    }
}
