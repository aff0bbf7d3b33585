/*
 * Checks a reserve header: any given from and to hours are normalized by turning underscores into
 * zeros and must then be valid times, and the event date may not be before today.
 */
using FluentValidation;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class ReserveOrderingHeaderValidator : AbstractValidator<ReserveOrderingHeaderParamDto>
{
    public ReserveOrderingHeaderValidator(ITranslate translate)
    {
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {

            if (command.FromHour.IsNotEmpty())
            {
                // The normalized hour is written back to the command, so later code receives the
                // corrected value.
                command.FromHour = command.FromHour.Replace("_", "0");
                if (command.FromHour.IsValidTime().Not())
                    context.AddFailure(translate.GetValue("از ساعت رزرو درست وارد نشده است")); 
            }
                 
            if (command.ToHour.IsNotEmpty())
            {
                command.ToHour = command.ToHour.Replace("_", "0");
                if (command.ToHour.IsValidTime().Not())
                    context.AddFailure(translate.GetValue("تا ساعت رزرو درست وارد نشده است")); 
            }
                
            // Empty hours are skipped, but the date is always checked.
            if (command.Date.Date < DateTime.Now.Date)
                context.AddFailure(translate.GetValue("تاریخ مراسم نمی تواند قبل از تاریخ جاری باشد")); 

        });
    }
}
