/*
 * Edits an existing restaurant order. It resolves the invoice serial, either directly or through
 * the ordering code, and can first restore a cancelled invoice or delete its settlement rows. It
 * then rewrites the invoice from the request items with a rounded total, saves the ordering row
 * with its stored identity and times, and can print to the stores. It ends by handing the request
 * to the shared settlement step. Each step uses the same unit of work, and the invoice and
 * ordering row are written before printing and settlement.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    /// <summary>
    /// The order details (items, audience, pager, summary, delivery and reserve parts, print flag)
    /// come from OrderingParamDto; these properties only identify the order and choose the extra
    /// steps.
    /// </summary>
    public class UpdateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Used only when InvoiceSerial is null, to look up the ordering and read its invoice
        /// serial.
        /// </summary>
        public long? Code { get; set; }

        /// <summary>
        /// شماره سریال صورتحساب فروش
        /// </summary>
        public long? InvoiceSerial { get; set; }

        public bool? IsReturnFromCanceled { get; set; }
        /// <summary>
        /// 0 means the login's current year is used.
        /// </summary>
        public short FiscalYear { get; set; }
        public bool ClearSettle { get; set; }
    };

    /// <summary>
    /// Rewrites an order's invoice from the given items, keeping the header fields the request does
    /// not carry (correspondent, date, time, number, document type) as stored, and its ordering row
    /// from the part of the request that matches its type. The invoice comes back from cancelled
    /// when IsReturnFromCanceled is set, and loses its settlement when ClearSettle is set.
    /// </summary>
    internal sealed class UpdateOrderingCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IMediator mediator,
        ITokenHelper tokenHelper,
        ITranslate translate,
        IPriceCalculatorService priceCalculatorService) : IRequestHandler<UpdateOrderingCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(UpdateOrderingCommand request, CancellationToken cancellationToken)
        {
            IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
            short fiscalYear = request.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;
            // When both InvoiceSerial and Code are null, the lookup is made with code 0.
            long invoiceSerial = request.InvoiceSerial
                ?? (await unitOfWork.OrderingRepository.GetAsync(request.Code.GetValueOrDefault(), 0)).InvoiceSerial;
            // The stored ordering supplies the tip amount, code and start and end dates that the
            // rewritten row keeps.
            OrderingDto stored = await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(invoiceSerial, fiscalYear);

            // Restoring from cancelled and clearing settlement happen before the invoice is
            // rewritten, so the update works on a live, unsettled invoice.
            if (request.IsReturnFromCanceled == true)
                await unitOfWork.BaseFactorRepository.UpdateCanceledStateAsync(invoiceSerial, fiscalYear, false);
            if (request.ClearSettle)
                await unitOfWork.BaseFactorRepository.DeleteTrsSettlementAsync([invoiceSerial], fiscalYear);

            // The item builder returns the invoice lines and the payable total that is then
            // rounded.
            var (items, pay) = await Commands.OrderingInvoiceItems.BuildAsync(unitOfWork, request.Items);
            var roundSetting = (await mediator.Send(new GetRoundSettingQuery(), cancellationToken)).Data;
            var round = priceCalculatorService.SmartRound(pay, roundSetting.RoundAmountBase);
            var shopInvoice = (await mediator.Send(new GetShopInvoiceQuery { Serial = invoiceSerial, FiscalYear = fiscalYear }, cancellationToken)).Data;
            // The correspondent comes from the request's AudienceCode when set, otherwise from the
            // stored invoice; the delivery address is taken from the delivery part first, then
            // from the reserve part.
            await mediator.Send(new Features.Base.BaseFactor.Commands.UpdateFactorCommand
            {
                Correspondent = new DTOs.General.Correspondent.CorrespondentDto { Code = request.AudienceCode ?? shopInvoice.CorrespondentCode },
                CurrencyType = new DTOs.General.CurrencyType.CurrencyTypeDto { Code = tokenHelper.LoginInfo.BaseCurrencyCode },
                CurrencyRate = 1,
                Serial = invoiceSerial,
                FiscalYear = fiscalYear,
                Date = shopInvoice.Date,
                Time = shopInvoice.Time,
                IsShopMode = true,
                ReferenceCode = shopInvoice.ReferenceCode,
                CorrespondentTel = shopInvoice.CorrespondentTel,
                CorrespondentTitle = shopInvoice.CorrespondentTitle,
                DocumentType = new DTOs.WareHouse.DocumentType.DocumentTypeDto { Code = shopInvoice.DocumentTypeCode },
                SaleSystemCode = (long)SaleSystemType.Melroria,
                IsQtyRegistration = false,
                RegistrationType = "ثبت بدون تسویه",
                Summary = request.Summary,
                ProductDeliveryAddress = request.DeliveryOrdering?.Address ?? request.ReserveOrdering?.Address,
                Items = items,
                Number = shopInvoice.Number,
                RoundAmount = round.Item2,
                RoundAmountBase = roundSetting.RoundAmountBase
            }, cancellationToken);

            // The ordering row keeps its code, its invoice and the time its table was taken.
            var ordering = new Domain.Entities.Restaurant.Ordering(invoiceSerial, fiscalYear, stored.TipAmount, request.Pager, stored.Code)
            {
                StartDate = stored.StartDate,
                EndDate = stored.EndDate
            };
            // The type-specific details are copied from the request onto the new row before it is
            // saved.
            Commands.OrderingInvoiceItems.SetDetails(ordering, request);
            await unitOfWork.OrderingRepository.UpdateAsync(ordering);

            // Store printing runs after the invoice and ordering row are saved, so it prints the
            // edited order.
            if (request.IsStoreAutoPrint)
                await mediator.Send(new PrintOrderingCommand { Type = Enums.AutoPrintType.Store, InvoiceSerial = invoiceSerial }, cancellationToken);

            // Settlement comes last, after the invoice and ordering row are written.
            await Commands.OrderingInvoiceItems.SettleAsync(mediator, request, invoiceSerial, fiscalYear, cancellationToken);

            return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("ویرایش سفارش با موفقیت انجام شد") };
        }
    }
}
