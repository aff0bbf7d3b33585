/*
 * Cancels warehouse documents for invoices that each carry their own fiscal year, and can then
 * raise print requests. The serials are grouped by fiscal year, and each group is handled in turn:
 * one CancelWareHouseDocumentCommand for all its serials, then, when IsAutoPrint is set, one
 * PrintRequested user task per serial. The task carries that invoice's stores, sale model code,
 * hall code, year and serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    /// <summary>
    /// Request message in which each entry pairs an invoice serial with its fiscal year.
    /// </summary>
    public class CancelOrderingWithFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<InvoiceSerialDataDto> InvoiceSerials { get; set; }
        public bool IsAutoPrint { get; set; }
    }
    internal sealed class CancelOrderingWithFiscalYearCommandHandler : IRequestHandler<CancelOrderingWithFiscalYearCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;
        private readonly ITranslate _translate;
        private readonly ITokenHelper _tokenHelper;

        public CancelOrderingWithFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
            _translate = translate;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<bool>> Handle(CancelOrderingWithFiscalYearCommand request, CancellationToken cancellationToken)
        {
            // Grouping keeps one cancel command per year. For example, two entries in year A and
            // one in year B give two cancel commands, the first with two serials.
            var group = request.InvoiceSerials.GroupBy(x => x.FiscalYear);
            foreach (var item in group)
            {
                // A lazy sequence over the group. It is enumerated once by the cancel command and
                // again by the print loop, and both times it yields the same serials.
                var invoiceSerialInGroups = item.Select(x => x.InvoiceSerial);

                await _mediator.Send(new CancelWareHouseDocumentCommand { Serials = invoiceSerialInGroups, FiscalYear = item.Key }, cancellationToken);
                if (request.IsAutoPrint)
                {
                    foreach (var invoiceSerial in invoiceSerialInGroups)
                    {
                        // Uses the group's year, so each print request matches the year its
                        // invoice was cancelled in.
                        await ExecuteValtelixRobotAsync(invoiceSerial, item.Key);
                    }
                }
            }
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ابطال سفارشات انجام شد") };
        }

        /// <summary>
        /// Reads the invoice's stores, sale model code and hall code for the given year, and sends
        /// them as a single-entry PrintRequested robot model with the logged-in user as the event
        /// user.
        /// </summary>
        private async Task ExecuteValtelixRobotAsync(long invoiceSerial, short fiscalYear)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var issuerUserCode = _tokenHelper.LoginInfo.UserCode;
            var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, fiscalYear);
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, fiscalYear);
            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, fiscalYear);
            // Stores is sent as the store list joined with commas, and IsStoreAutoPrint is always
            // true.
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
