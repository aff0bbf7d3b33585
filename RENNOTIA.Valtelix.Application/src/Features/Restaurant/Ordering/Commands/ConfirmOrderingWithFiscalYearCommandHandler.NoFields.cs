/*
 * Confirms or unconfirms orders where each invoice serial carries its own fiscal year, instead of
 * one year taken from the login. Handle processes the items one at a time. For each item it awaits
 * the state update and, when IsStoreAutoPrint is set, awaits ExecuteValtelixRobotAsync for that
 * serial and year before moving to the next item. The robot step looks up the invoice's stores and
 * packs them with the serial and year into a one-entry model list. It sends that list as a
 * customer-order-placed user-task command raised by the current user.
 */
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

internal sealed class ConfirmOrderingWithFiscalYearCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper,
    IMediator mediator)
    : IRequestHandler<ConfirmOrderingWithFiscalYearCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmOrderingWithFiscalYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Each item's robot call runs only after that item's update has completed, and items are
        // never processed in parallel.
        foreach (var serial in request.InvoiceSerialsData)
        {
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(serial.InvoiceSerial, serial.FiscalYear, request.IsConfirmed);

            // Process store auto-print logic
            if (request.IsStoreAutoPrint)
            {
                await ExecuteValtelixRobotAsync(serial.InvoiceSerial, serial.FiscalYear);
            }
        }
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = request.IsConfirmed ? translate.GetValue("تایید سفارشات انجام شد") : translate.GetValue("برگشت از تایید سفارشات انجام شد")
        };
    }

    private async Task ExecuteValtelixRobotAsync(long serial, short fiscalYear)
    {
        int issuerUserCode = tokenHelper.LoginInfo.UserCode;

        var inputData = await mediator.Send(new GenerateUserTaskInputModelQuery()
        {
            TriggerType = UserTaskTriggerType.CustomerOrderPlacedTrigger,
            Parameters = (serial, fiscalYear, 1)
        });

        var stores = await unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetStoresAsync(serial, fiscalYear);

        // Both auto-print flags are fixed values here; the only per-call values are the year, the
        // serial and the result of stores.Join().
        var robotModel = new Dictionary<string, object>
        {
            {"FiscalYear", fiscalYear},
            {"Serial", serial},
            {"IsAutoPrintStore", 1},
            {"IsStoreAutoPrint", true},
            {"Stores", stores.Join()}
        };

        var robotList = new List<Dictionary<string, object>>
        {
            robotModel
        };

        var response = await mediator.Send(new ExecuteOnEventUserTaskCommand()
        {
            TriggerType = UserTaskTriggerType.CustomerOrderPlacedTrigger,
            EventUserCode = issuerUserCode,
            RobotModel = robotList
        });
    }
}
