/*
 * Re-sends automatic print jobs for a list of invoice serials within one fiscal year. The handler
 * loads the auto-print printers for the requested print type once through GetAllAutoPrintQuery.
 * For every invoice and printer it either re-queues the latest existing report and dispatches that
 * report's task, or, when none exists, sends a CreateAutoPrintReportsCommand for each store. The
 * printer list, fiscal year and login user code are shared by all invoices, while sale model, hall
 * and stores are looked up for each invoice.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

internal sealed class ResendAutoPrintReportCommandHandler : IRequestHandler<ResendAutoPrintReportCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly IAutoPrintDispatcher _autoPrintDispatcher;

    public ResendAutoPrintReportCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IAutoPrintDispatcher autoPrintDispatcher)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _autoPrintDispatcher = autoPrintDispatcher;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ResendAutoPrintReportCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // PrintType is converted with ToInt using -1 as the fallback; the same converted value is
        // stored on every new report.
        var printers = (await _mediator.Send(new GetAllAutoPrintQuery() { PrintType = request.PrintType.ToInt(-1) })).Data;
        var userCode = _tokenHelper.LoginInfo.UserCode;

        foreach (var invoiceSerial in request.InvoiceSerials)
        {
            // The single -1 entry stands for no store and is matched by the PureNullIf("-1") call
            // and the store != -1 check further down.
            var stores = new List<long>() { -1 };
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, request.FiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, request.FiscalYear);
            // Only the Store print type replaces the placeholder with the invoice's distinct store
            // codes; an invoice with no stores gives an empty list, so no new reports are created
            // for it.
            if (request.PrintType == AutoPrintType.Store)
            {
                stores = (await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, request.FiscalYear)).Distinct().ToList();
            }

            foreach (var printer in printers.Result)
            {
                // A code above zero means this printer already has a report for this invoice and
                // year; zero or a negative value leads to the creation branch.
                var lastAutoPrintReportCode = await unitOfWork.AutoPrintReportsRepository.GetLastCodeAsync(invoiceSerial, request.FiscalYear, printer.Code.ToInt(-1));
                if (lastAutoPrintReportCode > 0)
                {
                    // The report is marked for resend first, then its last task is read from the
                    // login's database and dispatched only if one is found; when no task exists,
                    // the resend stays recorded but nothing is dispatched.
                    await unitOfWork.AutoPrintReportsRepository.ResendAsync(lastAutoPrintReportCode, 1);
                    var lastAutoPrintTask = await unitOfWork.AutoPrintReportsRepository.GetLastAutoTaskAsync(lastAutoPrintReportCode, _tokenHelper.LoginInfo.Database);
                    if (lastAutoPrintTask != null)
                    {
                        await _autoPrintDispatcher.DispatchAsync(lastAutoPrintTask);
                    }
                }
                else
                {
                    // The user and store checks below run once per store, so a printer can get one
                    // new report for each store it matches.
                    foreach (var store in stores)
                    {
                        // A printer with a non-empty Users list prints only for those users; if
                        // the current user code is not in the list, the store is skipped. A null
                        // or empty list allows every user.
                        if (printer != null && printer.Users != null && printer.Users.Any())
                        {
                            if (!printer.Users.Any(x => x == userCode))
                                continue;
                        }
                        // Parameters are Key=value pairs joined by commas. For example, serial
                        // 1502, year 3 and store 7 give
                        // Inst=1502,SalMali=3,Anbar=7,SaleModel=…,Hall=…, with the sale model and
                        // hall codes as strings.
                        var param = new List<string>() { "Inst=" + invoiceSerial, "SalMali=" + request.FiscalYear, "Anbar=" + store.ToStringEmpty().PureNullIf("-1"), "SaleModel=" + saleModelCode.ToStringEmpty(), "Hall=" + hallCode.ToStringEmpty() };

                        // For a real store, only the printer whose InventoryCode equals that store
                        // gets a report; the -1 placeholder passes every printer.
                        if (store != -1 && printer.InventoryCode != store)
                            continue;

                        // New rows go through the mediator with Code -1, DoneState 0, ResendCount
                        // 0, the current session id and a DueDateTime three minutes after the
                        // local time. The resend branch above passes 1 instead.
                        await _mediator.Send(new CreateAutoPrintReportsCommand()
                        {
                            Code = -1,
                            CodeAutoPrint = printer.Code.ToInt(0),
                            IdFactor = invoiceSerial.ToInt(-1),
                            CodeYear = request.FiscalYear.ToInt(-1),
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
