/*
 * Re-issues auto-print jobs for a set of invoice serials within one fiscal year. The handler first
 * loads the printers configured for the requested print type. For each invoice it looks up the
 * sale model and hall, and for store printing also the distinct stores. A printer tied to another
 * hall is skipped. For the rest, an existing report is marked for resend and its last task
 * dispatched; otherwise a new report is created through CreateAutoPrintReportsCommand, one per
 * matching store.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrintReports.Commands;

internal sealed class ResendAutoPrintReportCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper, IAutoPrintDispatcher autoPrintDispatcher) : IRequestHandler<ResendAutoPrintReportCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ResendAutoPrintReportCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Printers are fetched once, before the loop, and reused for every invoice serial.
        var printers = (await mediator.Send(new GetAllAutoPrintQuery { PrintType = request.PrintType.ToInt() }))
            .Data;

        var userCode = tokenHelper.LoginInfo.UserCode;
        foreach (var invoiceSerial in request.InvoiceSerials) {
            // The single -1 entry stands for no particular store, so print types other than Store
            // still pass through the store loop exactly once.
            var stores = new List<long> { -1 };
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, request.FiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, request.FiscalYear);
            if (request.PrintType == AutoPrintType.Store)
            {
                // Distinct drops repeated store codes, so one store yields at most one new report
                // per printer.
                stores = (await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, request.FiscalYear)).Distinct().ToList();
            }

            foreach (var printer in printers.Result)
            {
                // A printer whose HallCode is null or not above zero serves every hall; a positive
                // HallCode must equal the invoice's hall code.
                if (printer.HallCode is > 0 && printer.HallCode != hallCode)
                {
                    continue;
                }

                var lastAutoPrintReportCode =
                    await unitOfWork.AutoPrintReportsRepository.GetLastCodeAsync(invoiceSerial, request.FiscalYear,
                        printer.Code.ToInt());
                // A code above zero means a report already exists for this invoice, year and
                // printer. That report is resent instead of a new one being created.
                if (lastAutoPrintReportCode > 0)
                {
                    await unitOfWork.AutoPrintReportsRepository.ResendAsync(lastAutoPrintReportCode);

                    var task = await unitOfWork.AutoPrintReportsRepository.GetLastAutoTaskAsync(lastAutoPrintReportCode, tokenHelper.LoginInfo.Database);

                    // When no task is found, the report has only been through ResendAsync and
                    // nothing is dispatched.
                    if (task is not null)
                    {
                        await autoPrintDispatcher.DispatchAsync(task);
                    }
                }
                else
                {

                    foreach (var store in stores)
                    {
                        // A printer with a non-empty Users list creates reports only for those
                        // users; a null or empty list lets every user through.
                        if (printer != null && printer.Users != null && printer.Users.Any() && !printer.Users.Any(x => x == userCode))
                            continue;

                        // For invoice 1200, year 1402, store 5, sale model 2 and hall 3, the
                        // joined string is Inst=1200,SalMali=1402,Anbar=5,SaleModel=2,Hall=3. For
                        // the -1 placeholder, the Anbar value goes through PureNullIf.
                        List<string> reportsParams =
                            new()
                            {
                                "Inst=" + invoiceSerial,
                                "SalMali=" + request.FiscalYear,
                                "Anbar=" + store.ToStringEmpty().PureNullIf("-1"),
                                "SaleModel=" + saleModelCode,
                                "Hall=" + hallCode
                            };

                        // Under store printing, a printer takes only the store whose code equals
                        // its InventoryCode. The -1 placeholder skips this test, so it passes
                        // every printer.
                        if (store != -1 && printer.InventoryCode != store)
                            continue;

                        // Code -1 marks a new row, and DueDateTime lies three minutes after now.
                        // CancellationToken.None keeps the caller's token from cancelling this
                        // creation.
                        await mediator.Send(new CreateAutoPrintReportsCommand
                        {
                            Code = -1,
                            CodeAutoPrint = printer.Code.ToInt(0),
                            IdFactor = invoiceSerial.ToInt(),
                            CodeYear = request.FiscalYear.ToInt(),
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

        // True is returned whenever the loops finish, even if no printer matched any invoice.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("چاپ اتوماتیک انجام شد")
        };
    }
}
