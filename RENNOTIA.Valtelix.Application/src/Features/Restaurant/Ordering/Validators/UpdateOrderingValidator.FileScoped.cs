/*
 * Validates an order update: it resolves the invoice serial, from the order code when only that is
 * given, loads the invoice header, enforces the downward-edit permission, and refuses edits when
 * the invoice has an accounting document or the order is assigned to a courier. The shared
 * ordering rules are included after these checks.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators;

public class UpdateOrderingValidator : AbstractValidator<UpdateOrderingCommand>
{
    public UpdateOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMediator mediator )
    {
        var uow = unitOfWorkContext.GetUnitOfWork();
        
        RuleFor(c => c).CustomAsync(async (command, context, token) =>
        {
            var fiscalYear = command.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : command.FiscalYear;
            
            // At least one of invoice serial and order code is required; with neither, nothing
            // else can be looked up.
            if(command.InvoiceSerial == null && command.Code == null )
            {
                context.AddFailure(translate.GetValue("کد سفارش یا سریال فاکتور وارد نشده است"));
                return;
            }
                
            OrderingDto ordering; 
            if(command.InvoiceSerial == null)
            {
                ordering = await uow.OrderingRepository.GetAsync(command.Code!.Value);
                // The serial found on the order is stored on the command, so the lookups below and
                // the handler use it.
                command.InvoiceSerial = ordering.InvoiceSerial;
            }
            
            var factorHeader = await uow.BaseFactorRepository.GetHeaderAsync([command.InvoiceSerial!.Value],fiscalYear);
            if (factorHeader.Any().Not())
            {
                context.AddFailure(translate.GetValue("فاکتور متناظر با سفارش پیدا نشد"));
                return;
            }
            
            //اگر اجازه کم کردن از داکیمنت را ندارد  تفاوت لِتست فاکتور و این سفارش را کنترل کند که نباید مبلغ سفارش کمتر از فاکتور باشد
            var resultRole = (await mediator.Send(new CheckRoleGeneralLimitQuery()
            {
                Key = "EditDownward",
                UserCode = tokenHelper.LoginInfo.UserCode,
                FormName = "N_Web_Sefa_Ordering",
                TypeCode = 3
            })).Data;
            // Users without the EditDownward limit role may not lower the invoice total; users
            // with it skip this comparison.
            if (resultRole.Not())
            {
                var factor = (await mediator.Send(new GetOrderingInvoiceQuery()
                {
                    Serial = command.InvoiceSerial!.Value,
                    FiscalYear = fiscalYear
                })).Data;

                // Per item, price, discount, toll and tax are added, then all items are summed: an
                // item of 100, 10, 5 and 9 gives 124, and an invoice net of 130 would fail.
                var sumPresentorValue = command.Items.Sum(s => s.SumPrice+ //مبلغ کل
                                        s.Discount+ //تخفیف
                                        s.Toll+ //عوارض
                                        s.Tax); //مالیات
                
                
                if (factor.SumNetPrice > sumPresentorValue)
                {
                    context.AddFailure(translate.GetValue("شما مجوز کم کردن مبلغ از فاکتور را ندارید"));
                    // A failed amount check stops the rule before the document and courier checks.
                    return;
                }
            }    
            
            if (factorHeader.First().AccDocumentNumber.HasValue)
            {
                context.AddFailure(translate.GetValue("سفارش دارای سند حسابداری است امکان ویرایش وجود ندارد"));
            }
            
            // The courier check queries by serial and the resolved fiscal year; it and the
            // document check can both fail together.
            if (await uow.CourierRepository.IsAssignOrderingAsync(command.InvoiceSerial!.Value,fiscalYear))
            {
                context.AddFailure(translate.GetValue("سفارش به پیک تحویل داده شده امکان ویرایش وجود ندارد. برای ویرایش می بایست از فرم تاریخچه سفر پیک ها، سفارش مورد نظر بازگشت از پیک شود"));
            }
           
        });
        
        Include(new OrderingValidator(unitOfWorkContext, translate,mediator, tokenHelper));
    }
}
