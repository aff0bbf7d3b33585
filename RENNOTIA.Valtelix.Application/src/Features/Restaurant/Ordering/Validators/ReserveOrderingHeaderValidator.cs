/*
 * Validates a reserve header's hour strings and event date. Underscores in the hours are turned
 * into zeros before format checking, and the command keeps the changed values. All three checks
 * run independently, so one command can collect several failures.
 */
using System;
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class ReserveOrderingHeaderValidator : AbstractValidator<ReserveOrderingHeaderParamDto>
    {
        public ReserveOrderingHeaderValidator(ITranslate translate )
        {
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                if (command.FromHour.IsNotEmpty())
                {
                    // The replacement is written back onto the command, so the handler receives
                    // the normalised hour, for example "0_:00" becomes "00:00".
                    command.FromHour = command.FromHour.Replace("_", "0");
                    if (command.FromHour.IsValidTime().Not())
                        context.AddFailure(translate.GetValue($"از ساعت رزرو درست وارد نشده است"));
                }

                // An empty ToHour is accepted without any format check.
                if (command.ToHour.IsNotEmpty())
                {
                    command.ToHour = command.ToHour.Replace("_", "0");
                    if (command.ToHour.IsValidTime().Not())
                        context.AddFailure(translate.GetValue($"تا ساعت رزرو درست وارد نشده است"));
                }

                // The time of day is dropped on both sides, so only earlier calendar dates fail.
                if (command.Date.Date < DateTime.Now.Date)
                    context.AddFailure(translate.GetValue($"تاریخ مراسم نمی تواند قبل از تاریخ جاری باشد"));
             });
        }
    }
}
