/*
 * Confirms or unconfirms a batch of orders by invoice serial within the logged-in user's current
 * fiscal year. When store auto-print is requested, it also fires the customer-order-placed
 * user-task trigger for each serial. Handle walks the serials in order, awaiting the state update
 * and then, if asked, ExecuteValtelixRobotAsync for the same serial before moving on. The robot
 * step builds a one-item list holding a key/value model of the serial, year and stores, and sends
 * it through the mediator with the caller's user code.
 */
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

internal sealed class ConfirmOrderingCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper,
    IMediator mediator)
    : IRequestHandler<ConfirmOrderingCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmOrderingCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Read once, so every serial in the request is updated under the same fiscal year.
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        foreach (var serial in request.InvoiceSerials)
        {
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(serial, fiscalYear, request.IsConfirmed);

            // Process store auto-print logic
            if (request.IsStoreAutoPrint)
            {
                await ExecuteValtelixRobotAsync(serial);
            }
        }
        // Data is true even when InvoiceSerials is empty and nothing was updated; only the message
        // changes, picked by IsConfirmed.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = request.IsConfirmed ? translate.GetValue("تایید سفارشات انجام شد") : translate.GetValue("برگشت از تایید سفارشات انجام شد")
        };
    }

    private async Task ExecuteValtelixRobotAsync(long serial)
    {
        // Taken from the login token again, the same source Handle used for the update, so both
        // steps use the same year.
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        int issuerUserCode = tokenHelper.LoginInfo.UserCode;

        var inputData = await mediator.Send(new GenerateUserTaskInputModelQuery()
        {
            TriggerType = UserTaskTriggerType.CustomerOrderPlacedTrigger,
            Parameters = (serial, fiscalYear, 1)
        });

        var stores = await unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetStoresAsync(serial, fiscalYear);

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
