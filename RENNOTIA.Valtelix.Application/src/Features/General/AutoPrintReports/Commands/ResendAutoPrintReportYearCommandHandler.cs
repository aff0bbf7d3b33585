/*
 * Re-sends automatic print jobs for invoices that each name their own fiscal year. The handler
 * loads the printers for the print type once. For each entry it resolves the year, looks up the
 * sale model, hall and, for the Store type, the distinct stores. For each printer it then either
 * marks the latest report for resend and dispatches its task, or sends a new
 * CreateAutoPrintReportsCommand for each matching store. Unlike the single-year resend, lookups,
 * report codes and parameters all use the entry's own year.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

internal sealed class ResendAutoPrintReportYearCommandHandler : IRequestHandler<ResendAutoPrintReportYearCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly IAutoPrintDispatcher _autoPrintDispatcher;

    public ResendAutoPrintReportYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IAutoPrintDispatcher autoPrintDispatcher)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _autoPrintDispatcher = autoPrintDispatcher;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ResendAutoPrintReportYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Printers are loaded once for all entries, with the print type converted by ToInt using
        // -1 as the fallback.
        var printers = (await _mediator.Send(new GetAllAutoPrintQuery() { PrintType = request.PrintType.ToInt(-1) })).Data;
        foreach (var invoiceSerial in request.InvoiceSerials)
        {
            // A FiscalYear of 0 becomes the login's CurrentYear via ToShort with a -1 fallback;
            // for example, 0 with current year 3 becomes 3. This assigns to the request's own DTO,
            // so the caller's object holds the resolved year afterwards.
            invoiceSerial.FiscalYear = invoiceSerial.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) : invoiceSerial.FiscalYear;
            // The -1 entry stands for no store and is matched by the PureNullIf("-1") call and the
            // store != -1 check below.
            var stores = new List<long>() { -1 };
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear);
            var userCode = _tokenHelper.LoginInfo.UserCode;
            // Only the Store type swaps in the invoice's distinct store codes; an empty store list
            // means no new reports for that invoice.
            if (request.PrintType == AutoPrintType.Store)
            {
                stores = (await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear)).Distinct().ToList();
            }

            foreach (var printer in printers.Result)
            {
                // A positive code means this printer already has a report for this invoice and
                // year, and that report is re-sent instead of a new one being created.
                var lastAutoPrintReportCode = await unitOfWork.AutoPrintReportsRepository.GetLastCodeAsync(invoiceSerial.InvoiceSerial, invoiceSerial.FiscalYear, printer.Code.ToInt(-1));
                if (lastAutoPrintReportCode > 0)
                {
                    // The report is marked for resend before its last task is read from the
                    // login's database; the task is dispatched only when one is found.
                    await unitOfWork.AutoPrintReportsRepository.ResendAsync(lastAutoPrintReportCode, 1);
                    var lastAutoPrintTask = await unitOfWork.AutoPrintReportsRepository.GetLastAutoTaskAsync(lastAutoPrintReportCode, _tokenHelper.LoginInfo.Database);
                    if (lastAutoPrintTask != null)
                    {
                        await _autoPrintDispatcher.DispatchAsync(lastAutoPrintTask);
                    }
                }
                else
                {
                    foreach (var store in stores)
                    {
                        // The parameter string is built before the user and store checks and is
                        // simply dropped for skipped stores. For example, serial 1502, year 3 and
                        // store 7 give Inst=1502,SalMali=3,Anbar=7,SaleModel=…,Hall=….
                        var param = new List<string>() { "Inst=" + invoiceSerial.InvoiceSerial, "SalMali=" + invoiceSerial.FiscalYear, "Anbar=" + store.ToStringEmpty().PureNullIf("-1"), "SaleModel=" + saleModelCode.ToStringEmpty(), "Hall=" + hallCode.ToStringEmpty() };
                        // A non-empty Users list limits the printer to those user codes; a null or
                        // empty list allows everyone.
                        if (printer != null && printer.Users != null && printer.Users.Count > 0)
                        {
                            if (!printer.Users.Any(x => x == userCode))
                                continue;
                        }

                        // A real store matches only the printer whose InventoryCode equals it; the
                        // -1 placeholder matches any printer.
                        if (store != -1 && printer.InventoryCode != store)
                            continue;

                        // New rows start with Code -1, DoneState 0 and ResendCount 0, use the
                        // entry's own year as CodeYear, and are due three minutes after the local
                        // time.
                        await _mediator.Send(new CreateAutoPrintReportsCommand()
                        {
                            Code = -1,
                            CodeAutoPrint = printer.Code.ToInt(0),
                            IdFactor = invoiceSerial.InvoiceSerial.ToInt(-1),
                            CodeYear = invoiceSerial.FiscalYear.ToInt(-1),
                            DoneState = 0,
                            RegDateTime = DateTime.Now,
                            ReportParams = param.Join(","),
                            ResendCount = 0,
                            SendDateTime = DateTime.Now,
                            DueDateTime = DateTime.Now.AddMinutes(3),
                            SessionId = _tokenHelper.LoginInfo.SessionId,
                            PrinterName = printer.PrinterName,
                            PrintType = request.PrintType.ToInt(-1),
                        });
                    }
                }
            }
        }

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("چاپ اتوماتیک انجام شد"),
        };
    }
}
