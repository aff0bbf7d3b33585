/*
 * Rewrites a restaurant order's reservation details together with the sales invoice it is linked
 * to. The handler finds the order by invoice serial and fiscal year, then loads that order's shop
 * invoice through the mediator. It copies every invoice line into an UpdateFactorCommand that
 * carries the request's customer and summary. Last, it saves a rebuilt Ordering entity holding the
 * new reservation fields. Both lookups and the final save use the unit of work that the context
 * returns.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// Reservation header fields are inherited from ReserveOrderingHeaderParamDto. InvoiceSerial and
/// FiscalYear identify which order to change.
/// </summary>
public class UpdateReserveOrderingHeaderCommand : ReserveOrderingHeaderParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long InvoiceSerial { set; get; }
    /// <summary>
    /// Zero means the year was not supplied, and the handler then uses the current year from the
    /// login token.
    /// </summary>
    public short FiscalYear { set; get; }
}

internal sealed class UpdateReserveOrderingHeaderCommandHandler : IRequestHandler<UpdateReserveOrderingHeaderCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public UpdateReserveOrderingHeaderCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper
        , ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }


    public async Task<BaseCommandResponse<bool>> Handle(UpdateReserveOrderingHeaderCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The setting's Data is converted to a long customer code. It is used whenever
        // AudienceCode is null, both for the lookup below and for the factor's Correspondent.
        var defaultCustomerCode = (await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomer" }, cancellationToken)).Data.ToLong();

        string correspondentTel, correspondentTitle;
        // Phone and name come from the chosen correspondent. If the repository returns no
        // customer, both stay null and are passed on as null.
        if (request.AudienceCode != null)
        {
            var customer = await unitOfWork.CorrespondentRepository.GetAsync(request.AudienceCode!.Value);
            correspondentTel = customer?.MobileNo;
            correspondentTitle = customer?.Name;
        }
        else
        {
            var customer = await unitOfWork.CorrespondentRepository.GetAsync(defaultCustomerCode);
            correspondentTel = customer?.MobileNo;
            correspondentTitle = customer?.Name;
        }

        var fiscalYear = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;

        var order = await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear);

        // The invoice is looked up by the order's own invoice fiscal year and serial, not by the
        // request's values.
        var invoice = (await _mediator.Send(new GetShopInvoiceQuery { FiscalYear = order!.InvoiceFiscalYear, Serial = order.InvoiceSerial }, cancellationToken)).Data;

        var factorItems = new List<FactorItemParamDto>();
        // Each invoice line is copied unchanged, including its line Code, so the factor update
        // saves the existing lines again. A null Modifiers stays null.
        foreach (var item in invoice.Items)
        {
            factorItems.Add(new FactorItemParamDto
            {
                Product = new FactorItemProductParamDto { Code = item.ProductCode, PropertyCode = item.ProductPropertyCode },
                UnitCode = item.UnitCode,
                Qty = item.Qty,
                Discount = item.Discount,
                SumPrice = item.SumPrice,
                Tax = item.Tax,
                Toll = item.Toll,
                Modifiers = item.Modifiers?.Select(x => new FactorItemModifierParamDto { Code = x.Code, Name = x.Name, Price = x.Price }),
                Summary = item.Summary,
                StoreCode = item.StoreCode,
                Code = item.Code
            });
        }

        // Date, time, number, reference and document type are taken from the stored invoice. Only
        // the correspondent, its phone and title, and Summary come from the request. The currency
        // is the login's base currency. The command's response is not inspected.
        await _mediator.Send(new UpdateFactorCommand
        {
            FiscalYear = invoice.FiscalYear,
            Serial = invoice.Serial,
            Date = invoice.Date,
            Time = invoice.Time,
            ReferenceCode = invoice.ReferenceCode,
            CurrencyRate = 1,
            SaleSystemCode = 5L,
            IsQtyRegistration = false,
            RegistrationType = "ثبت بدون تسویه",
            Correspondent = new CorrespondentDto { Code = request.AudienceCode ?? defaultCustomerCode },
            CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
            IsShopMode = true,
            Items = factorItems,
            DocumentType = new DocumentTypeDto { Code = invoice.DocumentTypeCode },
            Number = invoice.Number,
            Summary = request.Summary,
            CorrespondentTel = correspondentTel,
            CorrespondentTitle = correspondentTitle
        }, cancellationToken);

        // The existing order's code, tip, pager and type are passed through, so only the
        // reservation fields change.
        await UpdateOrderingAsync(request, invoice.Serial, invoice.FiscalYear, order.Code, order.TipAmount, order.PagerNo, order.Type);

        // The success text goes through ITranslate before it is returned.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("ویرایش سفارش با موفقیت انجام شد") };

    }

    /// <summary>
    /// Builds a fresh Ordering entity from the given keys and kept values instead of changing the
    /// loaded order, then hands it to the repository's UpdateAsync.
    /// </summary>
    private async Task UpdateOrderingAsync(UpdateReserveOrderingHeaderCommand request, long invoiceSerial, short fiscalYear, long orderCode,
        decimal? tipAmount, int? pager, byte type)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var ordering = new Domain.Entities.Restaurant.Ordering(invoiceSerial, fiscalYear , tipAmount, pager, orderCode);
        // Type comes from the stored order. Date, hours, ceremony type and guest count come from
        // the request.
        ordering.SetReserveOrdering(type, request.Date, request.FromHour, request.ToHour, request.CeremonyType, request.GuestCount);
        await unitOfWork.OrderingRepository.UpdateAsync(ordering);
    }
}
