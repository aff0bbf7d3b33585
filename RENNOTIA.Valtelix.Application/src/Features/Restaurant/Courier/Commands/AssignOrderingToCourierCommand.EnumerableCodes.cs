/*
 * Assigns a batch of orders to a courier and refuses the batch if it would push the courier past
 * the limit on unsettled money. The handler reads the courier's limit and current remaining
 * balance for the login's year. It resolves each ordering code to its shop invoice through a
 * mediator query and totals the invoices before any write. If the checks pass, it inserts one
 * courier transport row per invoice item, optionally deleting the item's earlier assignment first.
 * After each invoice's rows are written, it sends a user-task command for the OnDeliverOrders
 * trigger.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.CourierAggregate;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

public class AssignOrderingToCourierCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Enumerated once. A code with no ordering, or whose ordering has no invoice, is skipped
    /// without error.
    /// </summary>
    public IEnumerable<long> OrderingCodes { get; set; }
    public long CorrespondentCode { get; set; }
    /// <summary>
    /// When true, each invoice item's existing courier assignment is deleted before the new one is
    /// inserted.
    /// </summary>
    public bool IsReAssing { get; set; } = false;
}

internal sealed class AssignOrderingToCourierCommandHandler : IRequestHandler<AssignOrderingToCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    public AssignOrderingToCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(AssignOrderingToCourierCommand request, CancellationToken cancellationToken)
    {




            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The login's current year is used both for the remaining-balance lookup and for the
            // robot parameters.
            var currentYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();


            // 🔎 Check courier unsettled balance
            var courierInfo = await unitOfWork.CourierRepository
                .GetByCorrespondentCodeAsync(request.CorrespondentCode);

            var remainAmount = await unitOfWork.CourierRepository
                .GetRemainedAmountAsync(request.CorrespondentCode, currentYear);

            // A missing courier record or a null limit gives 0, which turns off all three limit
            // checks below.
            var maxUnsettled = courierInfo?.MaxUnsettledAmount ?? 0;

            // Example: with a limit of 1000 and a remaining balance of 1000, the call fails here
            // before any invoice is looked up.
            if (maxUnsettled > 0 && remainAmount >= maxUnsettled)
            {
                return FailResponse();
            }
            // 📦 Collect invoices first (NO DB writes yet)
            List<RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice.ShopInvoiceDto> invoices = new();
            decimal totalOrderAmount = decimal.Zero;
            foreach (var orderingCode in request.OrderingCodes)
            {
                var ordering = await unitOfWork.OrderingRepository.GetAsync(orderingCode, 0);
                if (ordering != null)
                {
                    var invoice = (await _mediator.Send(new GetShopInvoiceQuery
                    {
                        Serial = ordering.InvoiceSerial,
                        FiscalYear = ordering.InvoiceFiscalYear
                    }, cancellationToken)).Data;

                    if (invoice != null)
                    {
                        invoices.Add(invoice);
                        // Line amount = (SumPrice - Discount) + Tax + Toll. For example, 100 - 10
                        // + 9 + 1 gives 100. The invoice total is the sum of its lines.
                        totalOrderAmount += invoice.Items.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
                    }
                }
            }

            // Example: remaining 600 plus orders 500 is 1100, which is at least the limit of 1000,
            // so the call fails. Nothing has been written yet at this point.
            if (maxUnsettled > 0 && remainAmount + totalOrderAmount >= maxUnsettled)
            {
                return FailResponse();
            }



            foreach (var invoice in invoices)
            {
                var totalInvoceAmount = invoice.Items.Sum(x => (x.SumPrice - x.Discount) + x.Tax + x.Toll);
                // Each invoice is compared on its own against the same starting balance, which is
                // not increased as invoices are assigned. A failure here returns after the earlier
                // invoices in the list have already been written.
                if (maxUnsettled > 0 && remainAmount + totalInvoceAmount >= maxUnsettled)
                {
                    return FailResponse();
                }
                foreach (var invoiceItem in invoice.Items)
                {
                    if (request.IsReAssing)
                        await unitOfWork.CourierRepository.DeleteOrderingAsync(invoiceItem.Code);

                    // The assignment time is the server's local DateTime.Now.
                    var entity = new Courier_Transport(
                        request.CorrespondentCode,
                        invoiceItem.Code,
                        DateTime.Now);

                    await unitOfWork.CourierRepository.InsertOrderingAsync(entity);
                }
                // Runs once per invoice, after all of that invoice's items have been inserted.
                await ExecuteValtelixRobotAsync(invoice.Serial);
            }
        

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("تحویل سفارشات به پیک با موفقیت انجام شد") };
    }
    /// <summary>
    /// Shared by all three limit checks: Data is false and the message is the same translated text
    /// in every case.
    /// </summary>
    private BaseCommandResponse<bool> FailResponse()
    {
        return new BaseCommandResponse<bool>
        {
            Data = false,
            Message = _translate.GetValue(
                "پیک انتخاب‌شده به دلیل عدم تسویه، به سقف مجاز رسیده و امکان تحویل وجود ندارد")
        };
    }
    /// <summary>
    /// Builds a one-element list of parameter dictionaries containing the fiscal year, serial,
    /// auto-print flag 1 and the stores the repository returns for that serial. It sends this list
    /// as the robot model of an OnDeliverOrders user-task command issued by the current user. The
    /// fiscal year comes from the login, not from the invoice.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(long serial)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var issuerUserCode = _tokenHelper.LoginInfo.UserCode;
        var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, _tokenHelper.LoginInfo.CurrentYear.ToShort());
        Dictionary<string, object> Gheyasdic = new Dictionary<string, object>();
        Gheyasdic.Add("FiscalYear", _tokenHelper.LoginInfo.CurrentYear.ToShort());
        Gheyasdic.Add("Serial", serial);
        Gheyasdic.Add("IsDeliveryAutoPrint", 1);
        Gheyasdic.Add("Stores", stores);
        List<Dictionary<string, object>> Robots = new();
        Robots.Add(Gheyasdic);
        await _mediator.Send(new RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands.ExecuteOnEventUserTaskCommand()
        {
            TriggerType = UserTaskTriggerType.OnDeliverOrders,
            EventUserCode = issuerUserCode,
            RobotModel = Robots,
        });
    }

}
