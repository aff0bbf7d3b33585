using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

internal sealed partial class AssignOrderingToCourierCommandHandler : IRequestHandler<AssignOrderingToCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;
    private readonly IMediator mediator;
    private readonly ITokenHelper tokenHelper;

    public AssignOrderingToCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
        this.mediator = mediator;
        this.tokenHelper = tokenHelper;
    }

    /// <summary>
    /// Raises the saved-invoice user-task event for one invoice with delivery auto-print on and its
    /// stores, issued as the logged-in user for the current fiscal year.
    /// </summary>
    private async Task ExcecuteValtelixRobotAsync(long serial)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        int issuerUserCode = tokenHelper.LoginInfo.UserCode;
        var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, tokenHelper.LoginInfo.CurrentYear.ToShort());

        var cmdParam = new Dictionary<string, object>
        {
            { "FiscalYear", tokenHelper.LoginInfo.CurrentYear.ToShort() },
            { "Serial", serial },
            { "IsDeliveryAutoPrint", 1 },
            { "Stores", stores }
        };

        var lstCmdParam = new List<Dictionary<string, object>> { cmdParam };

        // A fresh token is passed, so cancelling the request does not stop the triggered tasks.
        await mediator.Send(new ExecuteOnEventUserTaskCommand
        {
            TriggerType = UserTaskTriggerType.OnRestaurantShopInvoiceWasSavedOne,
            EventUserCode = issuerUserCode,
            RobotModel = lstCmdParam
        }, new CancellationToken());
    }
}
