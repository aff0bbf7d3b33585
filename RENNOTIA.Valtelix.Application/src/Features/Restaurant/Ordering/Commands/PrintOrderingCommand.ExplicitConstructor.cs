/*
 * Queues auto-print report jobs for an invoice. The handler reads every auto-print setting for the
 * requested print type and the store codes used on the invoice in the login's current year. It
 * then creates a CreateAutoPrintReportsCommand job for each setting that applies. A setting with a
 * user list applies only to those users. Print type 2 settings produce one job per matching store,
 * and all other settings produce a single job with an empty store.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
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

internal sealed class PrintOrderingCommandHandler : IRequestHandler<PrintOrderingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public PrintOrderingCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IMediator mediator,
        ITokenHelper tokenHelper,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(PrintOrderingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The year comes from the login info and not from the request, so the invoice is looked up
        // in the user's current fiscal year.
        short currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var autoPrints = (await _mediator.Send(new GetAllAutoPrintQuery { 
            PrintType = ((int)request.Type).ToInt() })).Data.Result;
        IEnumerable<long> inventories = await unitOfWork.BaseFactorRepository.GetStoresAsync(request.InvoiceSerial, currentYear);
        // Joined once here and split again for each setting, so each setting starts from the full
        // store list.
        string inventoriesStr = inventories.Join(",");

        foreach (var autoPrint in autoPrints)
        {
            var stores = inventoriesStr;

            // An empty or null user list means the setting applies to every user; otherwise the
            // current user must be in it.
            if (autoPrint.Users != null && autoPrint.Users.Any())
            {
                long eventUserCode = _tokenHelper.LoginInfo.UserCode;
                if (autoPrint.Users.Any(x => x == eventUserCode).Not())
                    continue;
            }

            // For print types other than 2, the empty string splits into a single empty entry,
            // which always passes the check below and gives exactly one job.
            if (autoPrint.PrintType != 2)
                stores = "";

            // Distinct drops repeated store codes. For stores "5,7,5" and a type 2 setting with
            // InventoryCode 7, the loop sees "5" and "7" and queues only the job for 7.
            foreach (var inv in stores.Split(",").Distinct())
            {
                List<string> reportParam = new List<string>
                    {
                         $"Inst={request.InvoiceSerial}",
                         $"SalMali={currentYear}",
                         $"Anbar={inv.PureNullIf("-1")}",
                    };

                // An empty entry always creates a job; a store entry creates one only when it
                // equals the setting's InventoryCode as a string.
                if (inv.IsEmpty() || autoPrint.InventoryCode.ToStringEmpty() == inv)
                {
                    // Each job starts with code -1, done state 0 and no resends, and is due three
                    // minutes after it is registered.
                    await _mediator.Send(new CreateAutoPrintReportsCommand
                    {
                        Code = -1,
                        CodeAutoPrint = autoPrint.Code.ToInt(0),
                        IdFactor = request.InvoiceSerial.ToInt(),
                        CodeYear = currentYear.ToInt(),
                        DoneState = 0,
                        RegDateTime = DateTime.Now,
                        ReportParams = reportParam.Join(","),
                        ResendCount = 0,
                        SendDateTime = DateTime.Now,
                        DueDateTime = DateTime.Now.AddMinutes(3),
                        SessionId = _tokenHelper.LoginInfo.SessionId,
                        PrinterName = autoPrint.PrinterName,
                        PrintType = request.Type.ToInt()
                    });
                }
            }
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ارسال پرینت انجام شد"),
        };
    }
}
