/*
 * Sets or clears the confirmed (certained) state of a batch of invoices in the logged-in user's
 * current fiscal year. When IsStoreAutoPrint is set, it also triggers the store auto-print task
 * for each invoice. The print path sends an input-model query, reads the invoice's stores, packs
 * them into a one-entry robot model and fires the user task for the offer price request trigger.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// CommandHandler موقت برای کنترل قطعی حسابداری
/// </summary>
internal sealed class ConfirmOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper, IMediator mediator) : IRequestHandler<ConfirmOrderingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate translate = translate;
    private readonly ITokenHelper tokenHelper = tokenHelper;
    private readonly IMediator mediator = mediator;

    /// <summary>
    /// Each serial is handled in full before the next: its update first, then its optional print.
    /// An empty serial list updates nothing yet still returns Data true, and the message depends
    /// only on IsConfirmed.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(ConfirmOrderingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Read once from the login token, so every serial in the request is taken to belong to the
        // current fiscal year.
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        foreach (var serial in request.InvoiceSerials)
        {
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(serial, fiscalYear, request.IsConfirmed);

            if (request.IsStoreAutoPrint)
            {
                await ExecuteValtelixRobotAsync(serial);
            }
        }

        return new BaseCommandResponse<bool>() { Data = true, Message = request.IsConfirmed ? translate.GetValue("تایید سفارشات انجام شد") : translate.GetValue("برگشت از تایید سفارشات انجام شد") };

    }

    /// <summary>
    /// Runs once per invoice inside Handle's loop, so each serial sends its own query and task
    /// command. The user code records the logged-in user as the one who raised the event.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(long serial)
    {
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        int issuerUserCode = tokenHelper.LoginInfo.UserCode;

        _ = (await mediator.Send(new GenerateUserTaskInputModelQuery()
        {
            TriggerType = UserTaskTriggerType.OnGeneratingOfferPriceRequest,
            Parameters = new
            {
                Serial = serial,
                FiscalYear = fiscalYear,
                IsForForeignLang = 1
            }
        })).Data;


        // The stores are joined with commas, so store values 3 and 7 become "3,7" in the model's
        // Stores entry.
        var storeBaseFactors =await unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetStoresAsync(serial, fiscalYear);
        var model = new Dictionary<string, object?>()
        {
            { "FiscalYear" , fiscalYear },
            { "Serial" , serial },
            { "IsAutoPrintStore" , 1 },
            {"IsStoreAutoPrint" , true },
            {"Stores" , string.Join(",",storeBaseFactors) }
        };

        // The task command takes a list of models; here the list holds just this invoice's one.
        var robotModels = new List<Dictionary<string, object?>>() { model };

        //نیازی به ثبت رکوردهای مربوطه در برنامه نیست 
        //چون درون گزارشات در قسمت اتوماتیک کافی است چاپ‌ها چند سری در نظر گرفته شوند  چاپگر سندهای انبار در سایت چاپگر ها
        _ = await mediator.Send(new ExecuteOnEventUserTaskCommand()
        {
            TriggerType = UserTaskTriggerType.OnGeneratingOfferPriceRequest,
            EventUserCode = issuerUserCode,
            RobotModel = robotModels
        });

    }
}
