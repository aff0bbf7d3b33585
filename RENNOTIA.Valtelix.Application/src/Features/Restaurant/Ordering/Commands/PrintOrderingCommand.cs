/*
 * Queues auto-print report jobs for one invoice. It loads the auto-print definitions for the
 * requested print type and the store codes on the invoice in the session's current fiscal year.
 * Then, for each definition the current user may use, it sends one CreateAutoPrintReportsCommand
 * per matching store. Definitions of a type other than the store type produce a single job with no
 * store filter.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class PrintOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
    public AutoPrintType Type { get; set; }
    public long InvoiceSerial { get; set; }
}

internal sealed class PrintOrderingCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITokenHelper tokenHelper,
    ITranslate translate) : IRequestHandler<PrintOrderingCommand,
    BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(
         PrintOrderingCommand request,
         CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var autoPrintResp = await _mediator.Send(new GetAllAutoPrintQuery { PrintType = request.Type.ToInt(-1) });
        var autoPrints = autoPrintResp.Data;

        // The store codes are joined into one comma-separated string, so each definition can
        // either split it again or replace it with an empty string.
        var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(request.InvoiceSerial, currentYear);
        var storesStr = stores.Join(",");
        foreach (AutoPrintDto? autoPrint in autoPrints.Result)
        {
            string definitionStores = storesStr;
            // An absent or empty Users list lets every user print. Otherwise the definition is
            // skipped unless the session's UserCode is in the list.
            if (autoPrint.Users != null && autoPrint.Users.Any())
            {
                var eventUserCode = _tokenHelper.LoginInfo.UserCode;
                if (!autoPrint.Users.Any(x => x == eventUserCode))
                {
                    continue;
                }
            }
            // Only the store print type prints per store. For other types "" splits into one empty entry,
            // giving exactly one job with no store filter.
            if (autoPrint.PrintType != (int)AutoPrintType.Store)
            {
                definitionStores = "";
            }
            // Distinct collapses repeated store codes, so each store gets at most one job per
            // definition. For example, "4,4,7" gives stores 4 and 7.
            foreach (var store in definitionStores.Split(",").Distinct())
            {
                List<string> reportParams =
                [
                    "Inst=" + request.InvoiceSerial,
                    "SalMali=" + currentYear,
                    "Anbar=" + store.PureNullIf("-1")
                ];
                // An empty store (non-store types) always queues. A store-type definition queues
                // only for the store equal to its InventoryCode, so with stores 4 and 7 and
                // InventoryCode 7, one job is sent.
                if (store.IsEmpty() || autoPrint.InventoryCode.ToStringEmpty() == store)
                {
                    await _mediator.Send(new CreateAutoPrintReportsCommand
                    {
                        Code = -1,
                        CodeAutoPrint = autoPrint.Code.ToInt(0),
                        IdFactor = request.InvoiceSerial.ToInt(-1),
                        CodeYear = currentYear.ToInt(-1),
                        DoneState = 0,
                        RegDateTime = DateTime.Now,
                        ReportParams = string.Join(",", reportParams),
                        ResendCount = 0,
                        SendDateTime = DateTime.Now,
                        DueDateTime = DateTime.Now.AddMinutes(3),
                        SessionId = _tokenHelper.LoginInfo.SessionId,
                        PrinterName = autoPrint.PrinterName,
                        PrintType = request.Type.ToInt(-1)
                    });
                }
            }
        }

        // Returns success whatever the number of jobs sent, including none.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ارسال پرینت انجام شد"),
        };
    }
}
