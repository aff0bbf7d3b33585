/*
 * Validates order edits. It works out the invoice serial and fiscal year, confirms the invoice
 * header exists, and then applies the lock rules. Without the EditDownward permission, the edited
 * total may not fall below the current invoice net price. Confirmed invoices, invoices with an
 * accounting document and orders assigned to a courier cannot be edited. The shared
 * OrderingValidator rules are added after this rule.
 */
using System.Linq;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;
using RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Validators
{
    public class UpdateOrderingValidator : AbstractValidator<UpdateOrderingCommand>
    {
        public UpdateOrderingValidator(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper,
            ITranslate translate,
            IMediator mediator)
        {
            // The unit of work is taken once, when the validator is built, and shared by all runs
            // of the rule.
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();


            RuleFor(c => c).CustomAsync(async (command, context, token) =>
            {
                // A fiscal year of 0 means the current year from the login token is used.
                var fiscalYear = command.FiscalYear == 0
                    ? tokenHelper.LoginInfo.CurrentYear.ToShort()
                    : command.FiscalYear;
                // When only the order code is given, the serial is read from the order and written
                // back onto the command, so later steps and the handler see it filled in.
                if (command.InvoiceSerial == null)
                {
                    if (command.Code == null)
                    {
                        context.AddFailure(translate.GetValue($"کد سفارش یا سریال فاکتور وارد نشده است"));
                        return;
                    }
                    var order = await unitOfWork.OrderingRepository.GetAsync(command.Code.Value, 0);
                    command.InvoiceSerial = order.InvoiceSerial;
                }
                      var factorHeader =
                    await unitOfWork.BaseFactorRepository.GetHeaderAsync([(long)command.InvoiceSerial], fiscalYear);
                if (!factorHeader.Any())
                {
                    context.AddFailure(translate.GetValue($"فاکتور متناظر با سفارش پیدا نشد"));
                    return;
                }


                // This asks whether the user's role may lower an invoice amount on this form. The
                // result decides whether the price comparison below runs.
                var hasAccess = (await mediator.Send(new CheckRoleGeneralLimitQuery()
                {
                    Key = "EditDownward",
                    UserCode = tokenHelper.LoginInfo.UserCode,
                    FormName = "N_Web_Sefa_Ordering",
                    TypeCode = 3,
                })).Data;

                if (!hasAccess)
                {
                    var invoice = (await mediator.Send(new GetOrderingInvoiceQuery()
                    {
                        Serial = command.InvoiceSerial.GetValueOrDefault(),
                        FiscalYear = fiscalYear
                    })).Data;

                    // The new total adds SumPrice, Discount, Toll and Tax for each item. For
                    // example, an invoice net of 1000 against items totalling 900 fails, while
                    // 1000 or more passes.
                    var price = command.Items.Sum(s => s.SumPrice + s.Discount + s.Toll + s.Tax);

                    if (invoice.SumNetPrice > price)
                    {
                        context.AddFailure(translate.GetValue($"شما مجوز کم کردن مبلغ از فاکتور را ندارید"));
                        return;
                    }
                }

                // Only the first header is checked for confirmation and for an accounting
                // document. Both failures can be reported together.
                if (factorHeader.First().IsCertained)
                {
                    context.AddFailure(translate.GetValue($"سفارش تایید شده امکان ویرایش وجود ندارد"));
                }


                if (factorHeader.First().AccDocumentNumber.HasValue)
                {
                    context.AddFailure(translate.GetValue($"سفارش دارای سند حسابداری است امکان ویرایش وجود ندارد"));
                }
                // The courier check runs even when earlier lock failures were added, so all
                // applicable reasons are reported.
                if (await unitOfWork.CourierRepository.IsAssignOrderingAsync((long)command.InvoiceSerial, fiscalYear))
                {

                    context.AddFailure(translate.GetValue($"سفارش به پیک تحویل داده شده امکان ویرایش وجود ندارد. برای ویرایش می بایست از فرم تاریخچه سفر پیک ها، سفارش مورد نظر بازگشت از پیک شود"));
                }
            });
            // Because the include is registered after the custom rule, the shared sale-model,
            // invoice-charge and reserve checks run after the update-specific ones.
            Include(new OrderingValidator(unitOfWorkContext, translate, mediator, tokenHelper));
        }
    }
}
