/*
 * Checks a send-to-tax-system request against the invoices it would pick up. It builds a date
 * window from stored key values, the login's fiscal-year start, today and the command's ToDate. It
 * then asks the invoice repository for unregistered invoices in that window, and fails when none
 * of them lacks a tracking id or when any of them is not certained.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Validators;

public class SendInvoiceValidator : AbstractValidator<SendInvoiceCommand>
{
    public SendInvoiceValidator(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate,
        IMediator mediator
    )
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        RuleFor(c => c)
            .CustomAsync(async (command, context, token) =>
            {
                var dateFrom = (await unitOfWork.KeyValueRepository.GetValueAsync("TaxFromDate", "Public", "")).GetSystemDate() ?? tokenHelper.LoginInfo.StartSalMali;
                var dateTo = (await unitOfWork.KeyValueRepository.GetValueAsync("TaxToDate", "Public", "")).GetSystemDate() ?? DateTime.Now.Date;
                // ToDate can only narrow the window: with no stored TaxToDate, dateTo is today, so
                // a ToDate of yesterday moves it back while a ToDate of next week is ignored.
                if (command.ToDate != null && command.ToDate < dateTo) dateTo = command.ToDate.Value;

                // This key is read through the mediator, not the repository, and is treated as
                // false when it does not convert to a boolean.
                var sendOnlyControled = (await mediator.Send(new GetKeyValueQuery{Key = "TaxSendOnlyControled" })).Data.ToBool(false);

                var list = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInvoiceAsync(dateFrom, dateTo, sendOnlyControled);

                // Invoices that already have a tracking id are not counted as sendable, and both
                // failures can be reported in one run.
                if ((list.Where(x => x.TaxPayersTrackingId.IsEmpty()).Any().Not()))
                {
                    context.AddFailure(translate.GetValue("صورتحسابی برای ارسال پیدا نشد"));
                }
                
                if ((list.Where(x => !x.IsCertained).Any()))
                {
                    context.AddFailure(translate.GetValue("تمام اسناد تا تاریخ ارسال به سامانه باید قطعی شده باشند"));
                }
            });
    }
}
