/*
 * Holds the order rules shared by the create and update validators. It checks that the logged-in
 * user may use the requested sale model and that invoice charge settings are complete. When a
 * reserve part is present, it also normalises and checks its hours and event date. The rule
 * changes the command's hour strings in place, so later stages receive the corrected values.
 */
using System;
using System.Linq;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class OrderingValidator : AbstractValidator<OrderingParamDto>
    {
        public OrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
            IMediator mediator,
            ITokenHelper tokenHelper)
        {
            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // The user code comes from the current login token and limits which sale models
                // count as valid.
                var userCode = tokenHelper.LoginInfo.UserCode;
                var saleModels = (await mediator.Send(new GetValidSaleModelsByUserQuery()
                {
                    UserCode = userCode
                })).Data;

                // A sale model code of 0 skips this check. Any other code needs a matching model
                // that is enabled. On failure the rule returns at once, so none of the later
                // checks run.
                if (command.SaleModelCode != 0 && saleModels.SaleModels.Any(x => x.SaleModelCode == command.SaleModelCode && x.IsEnable).Not())
                {
                    context.AddFailure(translate.GetValue($"قفل شما به این مدل فروش دسترسی ندارد"));
                    return;
                }


                var invoiceExtra =
                    (await mediator.Send(new GetSefarooInvoiceChargeQuery())).Data;

                // Any charge row whose ProductCode is 0 counts as unconfigured. This adds a
                // failure but does not stop the reserve checks below.
                if (invoiceExtra.Any(s => s.ProductCode == 0))
                {
                    context.AddFailure(translate.GetValue($"لطفا ابتدا به بخش فروش، اضافات فاکتور رفته و تنظیمات مربوطه را انجام دهید"));
                }

                // Orders without a reserve part skip the hour and date checks entirely.
                if (command.ReserveOrdering != null)
                {
                    if (command.ReserveOrdering.FromHour.IsNotEmpty())
                    {
                        // Underscores are replaced with zeros before the format check, so a partly
                        // filled "1_:3_" becomes "10:30" and is stored that way on the command.
                        command.ReserveOrdering.FromHour = command.ReserveOrdering.FromHour.Replace("_", "0");
                        if (command.ReserveOrdering.FromHour.IsValidTime().Not())
                            context.AddFailure(translate.GetValue($"از ساعت رزرو درست وارد نشده است"));

                    }

                    if (command.ReserveOrdering.ToHour.IsNotEmpty())
                    {
                        command.ReserveOrdering.ToHour = command.ReserveOrdering.ToHour.Replace("_", "0");
                        if (command.ReserveOrdering.ToHour.IsValidTime().Not())
                            context.AddFailure(translate.GetValue($"تا ساعت رزرو درست وارد نشده است"));
                    }

                    // Only the date parts are compared, so an event dated today passes at any time
                    // of day.
                    if( command.ReserveOrdering.Date.Date<DateTime.Now.Date)
                        context.AddFailure(translate.GetValue($"تاریخ مراسم نمی تواند قبل از تاریخ جاری باشد"));
                }
            });
        }
    }
}
