/*
 * Assigns one or more orderings to a courier, identified by correspondent code, while enforcing
 * the courier's cap on unsettled money. Handle reads the cap and the courier's remaining amount
 * for the login's fiscal year, gathers each ordering's shop invoice through the mediator, and
 * checks the cap before writing. For each invoice it inserts one courier transport row per invoice
 * item, then raises a user-task event. Every cap breach returns FailResponse rather than throwing.
 */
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

public class AssignOrderingToCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    public long CorrespondentCode { get; set; }

    public List<long>? OrderingCodes { get; set; }

    /// <summary>
    /// When true, each invoice item's existing courier row is deleted by item code before the new
    /// row is inserted.
    /// </summary>
    public bool IsReAssing { get; set; }
}

internal sealed class AssignOrderingToCourierCommandHandler : IRequestHandler<AssignOrderingToCourierCommand, BaseCommandResponse<bool>>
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

    public async Task<BaseCommandResponse<bool>> Handle(AssignOrderingToCourierCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        short currentYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        var courierInfo = await unitOfWork.CourierRepository.GetByCorrespondentCodeAsync(request.CorrespondentCode);
        decimal remainAmount = await unitOfWork.CourierRepository.GetRemainedAmountAsync(request.CorrespondentCode, currentYear);
        // A missing courier or a cap of zero turns every cap check off, because each check also
        // requires maxUnsettled > 0.
        decimal maxUnsettled = courierInfo?.MaxUnsettledAmount ?? 0m;

        // Rejects at once when the courier already owes the cap or more, e.g. cap 1000 and
        // remaining 1000.
        if (maxUnsettled > 0 && remainAmount >= maxUnsettled)
        {
            return FailResponse();
        }

        var invoices = new List<ShopInvoiceDto>();
        decimal totalOrderAmount = 0m;

        // OrderingCodes must not be null here, since the ! only silences the compiler. Orderings
        // or invoices that are not found are skipped without failing the request.
        foreach (var orderingCode in request.OrderingCodes!)
        {
            var ordering = await unitOfWork.OrderingRepository.GetAsync(orderingCode);
            if (ordering != null)
            {
                var invoice = (await mediator.Send(new GetShopInvoiceQuery
                {
                    Serial = ordering.InvoiceSerial,
                    FiscalYear = ordering.InvoiceFiscalYear
                }, cancellationToken)).Data;

                if (invoice != null)
                {
                    invoices.Add(invoice);
                    // An invoice's amount is the sum over its items of SumPrice - Discount + Tax +
                    // Toll, e.g. 100 - 10 + 9 + 1 = 100.
                    totalOrderAmount += invoice.Items.Sum(x => x.SumPrice - x.Discount + x.Tax + x.Toll);
                }
            }
        }

        // Checks the whole batch before anything is written. Remaining 800 plus orders of 150 and
        // 100 gives 1050, which meets a cap of 1000 and fails, while 150 alone gives 950 and
        // passes.
        if (maxUnsettled > 0 && remainAmount + totalOrderAmount >= maxUnsettled)
        {
            return FailResponse();
        }

        foreach (var invoice in invoices)
        {
            decimal invoiceAmount = invoice.Items.Sum(x => x.SumPrice - x.Discount + x.Tax + x.Toll);

            // Each invoice is also checked alone against the remaining amount, not against the
            // running total of this batch.
            if (maxUnsettled > 0 && remainAmount + invoiceAmount >= maxUnsettled)
            {
                return FailResponse();
            }

            foreach (var invoiceItem in invoice.Items)
            {
                if (request.IsReAssing)
                {
                    await unitOfWork.CourierRepository.DeleteOrderingAsync(invoiceItem.Code);
                }

                var entity = new Courier_Transport(request.CorrespondentCode, invoiceItem.Code, DateTime.Now);
                await unitOfWork.CourierRepository.InsertOrderingAsync(entity);
            }

            // The event is raised once per invoice, after all of that invoice's rows are inserted.
            await ExecuteValtelixRobotAsync(invoice.Serial);
        }

        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("تحویل سفارشات به پیک با موفقیت انجام شد") };
    }

    private BaseCommandResponse<bool> FailResponse()
    {
        return new BaseCommandResponse<bool> { Data = false, Message = translate.GetValue("پیک انتخاب‌شده به دلیل عدم تسویه، به سقف مجاز رسیده و امکان تحویل وجود ندارد") };
    }

    /// <summary>
    /// Raises the OnRestaurantShopInvoiceWasSavedOne trigger under the current user's code with one
    /// parameter set: the login's fiscal year, the serial, IsDeliveryAutoPrint set to 1 and the
    /// stores read for that serial. It sends with a fresh CancellationToken, so the caller's token
    /// cannot cancel it.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(long serial)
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

        await mediator.Send(new ExecuteOnEventUserTaskCommand
        {
            TriggerType = UserTaskTriggerType.OnRestaurantShopInvoiceWasSavedOne,
            EventUserCode = issuerUserCode,
            RobotModel = lstCmdParam
        }, new CancellationToken());
    }
}
