/*
 * Holds the ordering rules shared by the create and update validators: the user must have access
 * to the chosen sale model, invoice charge settings must be configured, and reserve hours and
 * event date must be valid. The rule also normalizes reserve hours in place, so later validators
 * and the handler see the corrected strings.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class OrderingValidator : AbstractValidator<OrderingParamDto>
{
    public OrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,  IMediator mediator, ITokenHelper tokenHelper)
    {
         RuleFor(c => c).CustomAsync(async (command, context, token) =>
         {
             // Fetches the sale models the logged-in user may use, through a mediator query keyed
             // by the token's user code.
             var models=  (await mediator.Send(new GetValidSaleModelsByUserQuery()
              {
                  UserCode = tokenHelper.LoginInfo.UserCode
              })).Data;
             
             // A sale model code of 0 skips the access check; otherwise a matching enabled model
             // is required, and a miss stops the rule.
             if(command.SaleModelCode!= 0 && models.SaleModels.Any(x=> x.SaleModelCode == command.SaleModelCode && x.IsEnable).Not())
             {
                 context.AddFailure(translate.GetValue("قفل شما به این مدل فروش دسترسی ندارد"));
                 return;
             }
             
             var res =  (await mediator.Send(new GetSefarooInvoiceChargeQuery())).Data;
             
            // Any charge entry with product code 0 adds a failure asking for the invoice-additions
            // settings, but the reserve checks below still run.
            if(res.Any(s=> s.ProductCode == 0 /*کارمزد فاکتور*/ )) 
                context.AddFailure(translate.GetValue("لطفا ابتدا به بخش فروش، اضافات فاکتور رفته و تنظیمات مربوطه را انجام دهید"));
                
             if (command.ReserveOrdering is not null)
             {
                 if (command.ReserveOrdering.FromHour.IsNotEmpty())
                 {
                     // Underscores become zeros before the time check, e.g. "1_:3_" becomes
                     // "10:30", and the result is kept on the command.
                     command.ReserveOrdering.FromHour = command.ReserveOrdering.FromHour.Replace("_", "0");
                     if (command.ReserveOrdering.FromHour.IsValidTime().Not())
                         context.AddFailure(translate.GetValue("از ساعت رزرو درست وارد نشده است")); 
                 }
                 
                 if (command.ReserveOrdering.ToHour.IsNotEmpty())
                 {
                     command.ReserveOrdering.ToHour = command.ReserveOrdering.ToHour.Replace("_", "0");
                     if (command.ReserveOrdering.ToHour.IsValidTime().Not())
                         context.AddFailure(translate.GetValue("تا ساعت رزرو درست وارد نشده است")); 
                 }
                
                 // Only the day part is compared, so an event dated today passes.
                 if (command.ReserveOrdering.Date.Date < DateTime.Now.Date)
                     context.AddFailure(translate.GetValue("تاریخ مراسم نمی تواند قبل از تاریخ جاری باشد")); 
             }
             
         });
    }
}
