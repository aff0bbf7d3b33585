/*
 * Cancels the warehouse documents of several invoices in the logged-in user's current fiscal year,
 * and can then raise a print request for each one. All serials go into one
 * CancelWareHouseDocumentCommand. When IsAutoPrint is set, each invoice is then handled in turn:
 * its stores, sale model code and hall code are read and sent to the user-task engine as a
 * PrintRequested event.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    /// <summary>
    /// Request message. Every serial is taken to belong to the current login year, because the
    /// request carries no year.
    /// </summary>
    public class CancelOrderingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<long> InvoiceSerials { get; set; }
        public bool IsAutoPrint { get; set; }

    }

    internal sealed class CancelOrderingCommandHandler : IRequestHandler<CancelOrderingCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;
        public CancelOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CancelOrderingCommand request, CancellationToken cancellationToken)
        {
            // The year always comes from the login, so serials from another fiscal year are
            // cancelled against the wrong year.
            var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            await this._mediator.Send(new CancelWareHouseDocumentCommand { Serials = request.InvoiceSerials, FiscalYear = fiscalYear }, cancellationToken);
            // Print requests are raised only after cancellation finishes, one invoice at a time in
            // request order.
            if (request.IsAutoPrint)
            {
                foreach (var invoiceSerial in request.InvoiceSerials)
                {
                    await ExecuteValtelixRobotAsync(invoiceSerial, fiscalYear);
                }
            }
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ابطال سفارشات انجام شد") };
        }

        /// <summary>
        /// Builds a one-entry robot model for a single invoice and sends it as a PrintRequested
        /// user task, with the logged-in user as the event user.
        /// </summary>
        private async Task ExecuteValtelixRobotAsync(long invoiceSerial, short fiscalYear)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var issuerUserCode = _tokenHelper.LoginInfo.UserCode;
            var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, fiscalYear);
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, fiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, fiscalYear);
            // These keys are what the user task receives. Stores is sent as the store list joined
            // with commas, and IsStoreAutoPrint is always true.
            var executeItem = new Dictionary<string, dynamic>()
                {
                    { "IsStoreAutoPrint", true },
                    { "Stores", stores.Join(",") },
                    { "SaleModelCode", saleModelCode },
                    { "HallCode", hallCode },
                    { "FiscalYear", fiscalYear },
                    { "Serial", invoiceSerial }
                };
            var executeItems = new List<Dictionary<string, dynamic>>() { executeItem };

            await this._mediator.Send(new ExecuteOnEventUserTaskCommand { TriggerType = UserTaskTriggerType.PrintRequested, EventUserCode = issuerUserCode, RobotModel = executeItems });
        }
    }
}
