using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// The request carries the ordering fields inherited from OrderingParamDto, and its response data
/// is a long.
/// </summary>
public class CreateOrderingCommand : OrderingParamDto, IRequest<BaseCommandResponse<long>>
{

}

/// <summary>
/// Makes a restaurant order: a sales invoice of the order's items under the document type of its
/// sale model, the ordering row keyed to that invoice (table, delivery, take-away or reservation
/// details by the order's type), then its settlement and prints. Returns the invoice serial.
/// </summary>
internal sealed class CreateOrderingCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IPriceCalculatorService priceCalculatorService) : IRequestHandler<CreateOrderingCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateOrderingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = unitOfWorkContext.GetUnitOfWork();
        short fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

        // With no audience the invoice goes to the default customer of the key value store.
        long correspondentCode = request.AudienceCode
            ?? (await mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken)).Data.ToLong();
        CorrespondentDto? correspondent = await unitOfWork.CorrespondentRepository.GetAsync(correspondentCode);

        // A sale model code of 0 is taken from the order type, as for reservations.
        short saleModelCode = request.SaleModelCode != 0 ? request.SaleModelCode
            : request.Type == OrderingType.Hall ? (short)2 : request.Type == OrderingType.Delivery ? (short)1 : request.Type == OrderingType.TakeAway ? (short)3 : (short)0;
        var saleModel = await unitOfWork.SaleModelRepository.GetAsync(saleModelCode);
        if (saleModel == null)
            throw new ApplicationException(translate.GetValue("مدل فروش متناسب با نوع سفارش پیدا نشد"));

        int documentTypeCode = saleModel.DocumentTypeCode;
        if (request.ReserveOrdering != null)
        {
            if (!saleModel.ReserveDocumentTypeCode.HasValue)
                throw new ApplicationException(translate.GetValue("کد نوع سند رزرو در مدل فروش مشخص نشده است"));
            documentTypeCode = saleModel.ReserveDocumentTypeCode.Value;
        }

        var (items, pay) = await OrderingInvoiceItems.BuildAsync(unitOfWork, request.Items);
        var roundSetting = (await mediator.Send(new GetRoundSettingQuery(), cancellationToken)).Data;
        var round = priceCalculatorService.SmartRound(pay, roundSetting.RoundAmountBase);

        var invoice = await mediator.Send(new CreateFactorCommand
        {
            ReferenceCode = await unitOfWork.BaseFactorRepository.GetMaxReferenceCodeInDayAsync(),
            IsShopMode = true,
            IsCertained = request.IsConfirm,
            FiscalYear = fiscalYear,
            Date = DateTime.Now,
            Time = DateTime.Now.GetFullTime(),
            DocumentType = new DocumentTypeDto { Code = documentTypeCode },
            Correspondent = new CorrespondentDto { Code = correspondentCode },
            CorrespondentTel = correspondent?.MobileNo,
            CorrespondentTitle = correspondent?.Name,
            CurrencyRate = 1.0M,
            CurrencyType = new CurrencyTypeDto { Code = tokenHelper.LoginInfo.BaseCurrencyCode },
            Items = items,
            OrderingChannelCode = request.OrderingChannelCode ?? 1,
            SaleModelCode = saleModelCode,
            SaleSystemCode = (long)SaleSystemType.Melroria,
            Summary = request.Summary,
            ProductDeliveryAddress = request.DeliveryOrdering?.Address ?? request.ReserveOrdering?.Address,
            IsQtyRegistration = false,
            RegistrationType = "ثبت بدون تسویه",
            RoundAmount = round.Item2,
            RoundAmountBase = roundSetting.RoundAmountBase
        }, cancellationToken);
        long invoiceSerial = invoice.Data;

        var ordering = new Domain.Entities.Restaurant.Ordering(invoiceSerial, fiscalYear, request.Settlement?.TipAmount, request.Pager);
        OrderingInvoiceItems.SetDetails(ordering, request);
        ordering.BaseCode = request.BaseCode;
        await unitOfWork.OrderingRepository.InsertAsync(ordering);

        if (request.IsStoreAutoPrint)
            await mediator.Send(new PrintOrderingCommand { Type = AutoPrintType.Store, InvoiceSerial = invoiceSerial }, cancellationToken);

        if (!await OrderingInvoiceItems.SettleAsync(mediator, request, invoiceSerial, fiscalYear, cancellationToken)
            && request.IsCashDeskAutoPrint)
        {
            await mediator.Send(new PrintOrderingCommand { Type = AutoPrintType.CashDesk, InvoiceSerial = invoiceSerial }, cancellationToken);
        }

        return new BaseCommandResponse<long> { Data = invoiceSerial, Message = translate.GetValue("ثبت سفارش با موفقیت انجام شد") };
    }
}

/// <summary>
/// What the create and update of an order share: the invoice lines made from the order's items,
/// and the ordering row's details taken from the part of the request that matches its type.
/// </summary>
internal static class OrderingInvoiceItems
{
    /// <summary>
    /// The invoice lines, each in the product's main unit and in the item's store (else the top
    /// store for a service, or the product's top valid store), with the amount to pay: each item's
    /// SumPrice - Discount + Tax + Toll + its modifier prices, never below zero.
    /// </summary>
    public static async Task<(List<FactorItemParamDto> Items, decimal Pay)> BuildAsync(IUnitOfWork unitOfWork, IEnumerable<OrderingItemParamDto>? orderItems)
    {
        var modifiers = await unitOfWork.ModifierRepository.GetDetailsByHeaderAsync(null, false);
        var topStore = await unitOfWork.StoreRepository.GetTopAsync();
        var items = new List<FactorItemParamDto>();
        decimal pay = 0;
        foreach (var item in orderItems ?? [])
        {
            long unit = await unitOfWork.ProductRepository.GetMainUnit(item.ProductCode);
            bool isServices = await unitOfWork.ProductRepository.IsServicesAsync(item.ProductCode);
            long store = item.StoreCode.ToLong(-1) > 0 ? item.StoreCode!.Value : (isServices ? topStore : await unitOfWork.ProductRepository.GetTopValidStoreAsync(item.ProductCode));
            var itemModifiers = item.Modifiers?.Select(modifier => new FactorItemModifierParamDto
            {
                Code = modifier,
                Price = modifiers.FirstOrDefault(x => x.Code == modifier)?.Price ?? 0
            }).ToList();
            items.Add(new FactorItemParamDto
            {
                Code = item.Code,
                Product = new FactorItemProductParamDto { Code = item.ProductCode, PropertyCode = item.ProductPropertyCode },
                UnitCode = unit,
                Qty = item.Qty,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                Tax = item.Tax,
                Toll = item.Toll,
                Modifiers = itemModifiers!,
                Summary = item.Summary,
                StoreCode = store,
                SummeryRiz01 = item.MenuCode?.ToString() ?? "0"
            });
            pay += item.SumPrice - item.Discount + item.Tax + item.Toll + (itemModifiers?.Sum(x => x.Price) ?? 0);
        }
        return (items, pay < 0 ? 0 : pay);
    }

    /// <summary>
    /// Settles the order's invoice when the request carries settlement items; false when it
    /// carries none, so nothing was sent.
    /// </summary>
    public static async Task<bool> SettleAsync(IMediator mediator, OrderingParamDto request, long invoiceSerial, short fiscalYear, CancellationToken cancellationToken)
    {
        if (request.Settlement?.Items == null || !request.Settlement.Items.Any())
            return false;

        await mediator.Send(new SettleOrderingCommand
        {
            InvoiceSerial = invoiceSerial,
            FiscalYear = fiscalYear,
            Details = request.Settlement.Items,
            TipAmount = request.Settlement.TipAmount,
            IsCashDeskAutoPrint = request.IsCashDeskAutoPrint
        }, cancellationToken);
        return true;
    }

    /// <summary>
    /// Type, summary and the details of the order's kind: a hall order takes its table from now
    /// on, a delivery its time, kind, place, courier share and zone, a take-away its kind, and a
    /// reservation its date, hours, ceremony and guests.
    /// </summary>
    public static void SetDetails(Domain.Entities.Restaurant.Ordering ordering, OrderingParamDto request)
    {
        ordering.Type = (byte)request.Type;
        ordering.Summary = request.Summary;
        ordering.Pager = request.Pager;
        if (request.HallOrdering != null)
        {
            ordering.TableCode = request.HallOrdering.TableCode;
            ordering.GuestCount = request.HallOrdering.GuestCount;
            ordering.StartDate ??= DateTime.Now;
        }
        if (request.DeliveryOrdering != null)
        {
            ordering.DeliveryDateTime = request.DeliveryOrdering.DeliveryDateTime;
            ordering.DeliveryType = request.DeliveryOrdering.Type;
            ordering.DeliveryLat = request.DeliveryOrdering.Lat;
            ordering.DeliveryLng = request.DeliveryOrdering.Lng;
            ordering.DeliveryCourierShareAmount = request.DeliveryOrdering.CourierShareAmount;
            ordering.DeliveryZoneCode = (short?)request.DeliveryOrdering.ZoneCode;
            ordering.Summary = request.DeliveryOrdering.Summary ?? request.Summary;
        }
        if (request.TakeAwayOrdering != null)
            ordering.TakeAwayType = request.TakeAwayOrdering.Type;
        if (request.ReserveOrdering != null)
        {
            var reserve = request.ReserveOrdering;
            ordering.SetReserveOrdering((byte)request.Type, reserve.Date, reserve.FromHour, reserve.ToHour, reserve.CeremonyType, reserve.GuestCount);
        }
    }
}
