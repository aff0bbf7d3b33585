/*
 * Re-issues auto-print jobs the same way as ResendAutoPrintReportCommandHandler, except that each
 * invoice serial carries its own fiscal year instead of one year for the whole request. Printers
 * for the print type are loaded once through GetAllAutoPrintQuery. Each invoice's sale model, hall
 * and (for store printing) distinct stores are then looked up. A printer is skipped when it
 * belongs to another hall. An existing report is resent and its last task dispatched; otherwise
 * new reports are created per matching store and allowed user.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

public class ResendAutoPrintReportYearCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Each entry pairs an invoice serial with its fiscal year. A FiscalYear of 0 is treated as the
    /// logged-in user's current year.
    /// </summary>
    public IEnumerable<InvoiceSerialDataDto> InvoiceSerials { get; set; }
    /// <summary>
    /// Selects which printers are loaded and, when Store, whether the invoice's stores are read.
    /// </summary>
    public AutoPrintType PrintType { get; set; }
}

internal sealed class ResendAutoPrintReportYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IAutoPrintDispatcher autoPrintDispatcher) : IRequestHandler<ResendAutoPrintReportYearCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ResendAutoPrintReportYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var printers = (await mediator.Send(new GetAllAutoPrintQuery { PrintType = request.PrintType.ToInt() }))
            .Data;

        foreach (var invoiceSerial in request.InvoiceSerials)
        {
            // The default year is written back into the request entry itself. All lookups, the
            // parameter string and CodeYear for this invoice then use the resolved year, and so
            // does any code that still holds the list afterwards.
            invoiceSerial.FiscalYear = invoiceSerial.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : invoiceSerial.FiscalYear;
            // The -1 entry stands for no particular store, so non-store print types run the store
            // loop once.
            var stores = new List<long> { -1 };
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear);
            var userCode = tokenHelper.LoginInfo.UserCode;
            if (request.PrintType == AutoPrintType.Store)
            {
                // Distinct keeps each store code once, so a store never yields two new reports for
                // the same printer.
                stores = (await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear)).Distinct().ToList();
            }

            foreach (var printer in printers.Result)
            {
                // A printer with a positive HallCode only serves the invoice's own hall; null or
                // zero serves all halls.
                if (printer.HallCode is > 0 && printer.HallCode != hallCode)
                {
                    continue;
                }

                var lastAutoPrintReportCode =
                    await unitOfWork.AutoPrintReportsRepository.GetLastCodeAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear,
                        printer.Code.ToInt());
                // A positive code means a report already exists for this invoice, year and
                // printer. That report is resent rather than recreated.
                if (lastAutoPrintReportCode > 0)
                {
                    await unitOfWork.AutoPrintReportsRepository.ResendAsync(lastAutoPrintReportCode);

                    var task = await unitOfWork.AutoPrintReportsRepository.GetLastAutoTaskAsync(lastAutoPrintReportCode, tokenHelper.LoginInfo.Database);

                    // With no task found, the report is only marked by ResendAsync and nothing is
                    // dispatched.
                    if (task is not null)
                    {
                        await autoPrintDispatcher.DispatchAsync(task);
                    }
                }
                else
                {

                    foreach (var store in stores)
                    {
                        // For invoice 1200, year 1402, store 5, sale model 2 and hall 3, the
                        // joined string is Inst=1200,SalMali=1402,Anbar=5,SaleModel=2,Hall=3.
                        List<string> reportsParams =
                            new()
                            {
                                "Inst=" + invoiceSerial.InvoiceSerial,
                                "SalMali=" + invoiceSerial.FiscalYear,
                                "Anbar=" + store.ToStringEmpty().PureNullIf("-1"),
                                "SaleModel=" + saleModelCode,
                                "Hall=" + hallCode
                            };

                        // A printer with users listed creates reports only when the logged-in user
                        // is among them; Not negates the match. A null or empty list admits
                        // everyone.
                        if (printer != null && printer.Users != null && printer.Users.Count > 0 && printer.Users.Any(x => x == userCode).Not())
                            continue;


                        // Under store printing, only the store equal to the printer's
                        // InventoryCode gets a report. The -1 placeholder bypasses this test.
                        if (store != -1 && printer.InventoryCode != store)
                            continue;

                        // Code -1 marks a new row, and the due time is three minutes from now.
                        // CancellationToken.None means the caller's token cannot cancel the
                        // creation.
                        await mediator.Send(new CreateAutoPrintReportsCommand
                        {
                            Code = -1,
                            CodeAutoPrint = printer.Code.ToInt(0),
                            IdFactor = invoiceSerial.InvoiceSerial.ToInt(),
                            CodeYear = invoiceSerial.FiscalYear.ToInt(),
                            DoneState = 0,
                            RegDateTime = DateTime.Now,
                            ReportParams = reportsParams.Join(","),
                            ResendCount = 0,
                            SendDateTime = DateTime.Now,
                            DueDateTime = DateTime.Now.AddMinutes((double)3),
                            SessionId = tokenHelper.LoginInfo.SessionId,
                            PrinterName = printer.PrinterName,
                            PrintType = request.PrintType.ToInt()
                        }, CancellationToken.None);


                    }
                }
            }
        }

        // True is returned once the loops finish, whether or not any report was resent or created.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("چاپ اتوماتیک انجام شد")
        };
    }
}
