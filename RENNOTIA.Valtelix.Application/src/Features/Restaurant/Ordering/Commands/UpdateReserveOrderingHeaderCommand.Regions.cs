/*
 * Updates the header of a reserved restaurant order and the shop invoice behind it. It first picks
 * the correspondent: the request's audience if one is given, otherwise the default customer code
 * read from a key-value setting. It then loads the order by invoice serial and fiscal year,
 * fetches that order's invoice, and sends the invoice back through UpdateFactorCommand with its
 * items unchanged and a new summary and correspondent. Last, it rewrites the ordering row with the
 * request's reservation details.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class UpdateReserveOrderingHeaderCommand : ReserveOrderingHeaderParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Together with FiscalYear, identifies the order through its invoice serial.
    /// </summary>
    public long InvoiceSerial { get; set; }
    /// <summary>
    /// Zero means the logged-in user's current year is used.
    /// </summary>
    public short FiscalYear { get; set; }
}
internal sealed class UpdateReserveOrderingHeaderCommandHandler : IRequestHandler<UpdateReserveOrderingHeaderCommand, BaseCommandResponse<bool>>
{
    #region Fields
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    #endregion
    #region Ctors
    public UpdateReserveOrderingHeaderCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
        ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    #endregion
    public async Task<BaseCommandResponse<bool>> Handle(UpdateReserveOrderingHeaderCommand request, CancellationToken cancellationToken)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        // The setting's value is converted to a long. It serves both as the correspondent lookup
        // key and as the fallback correspondent code.
        var str= await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomer" }, cancellationToken);
        var defaultCustomerCode= str.Data.ToLong();
        string? correspondentTel;
        string? correspondentTitle;
        if (request.AudienceCode.HasValue)
        {
            // A missing correspondent is not an error. The null-conditional reads leave the phone
            // and title null.
            var audience = await uow.CorrespondentRepository.GetAsync(request.AudienceCode.Value);
            correspondentTel = audience?.MobileNo;
            correspondentTitle = audience?.Name;
        }
        else
        {
            var cr = await uow.CorrespondentRepository.GetAsync(defaultCustomerCode);
            correspondentTel = cr?.MobileNo;
            correspondentTitle = cr?.Name;
        }

        // For example, a FiscalYear of 0 takes the year from the login info, while 1402 is passed
        // through as is.
        var fiscalYear = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;
        var order =  await uow.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear);
        // The invoice is located by the serial and year stored on the order, not by the request
        // values.
        var res = await _mediator.Send(new GetShopInvoiceQuery() { FiscalYear = order.InvoiceFiscalYear, Serial = order.InvoiceSerial},cancellationToken);
        var invoice = res.Data;
        var items = new List<FactorItemParamDto>();
        // Each invoice line is copied field by field so the factor update resends the existing
        // items unchanged. Only header fields actually change.
        foreach (var t in invoice.Items)
        {
            items.Add(new FactorItemParamDto()
            {
                Product = new FactorItemProductParamDto()
                {
                    Code = t.ProductCode,
                    PropertyCode = t.ProductPropertyCode
                },
                UnitCode = t.UnitCode,
                Qty = t.Qty,
                Discount = t.Discount,
                SumPrice = t.SumPrice,
                Tax = t.Tax,
                Toll = t.Toll,
                Modifiers = t.Modifiers?.Select(x=> new FactorItemModifierParamDto()
                {
                    Code = x.Code,
                    Name = x.Name,
                    Price = x.Price
                }),
                Summary = t.Summary,
                StoreCode = t.StoreCode,
                Code = t.Code
            });   
        }

        // The invoice keeps its own serial, year, date, time and number. The currency rate is
        // fixed at 1 and the currency is the login's base currency.
        await _mediator.Send(new UpdateFactorCommand()
        {
            FiscalYear = invoice.FiscalYear,
            Serial = invoice.Serial,
            Date = invoice.Date,
            Time = invoice.Time,
            ReferenceCode = invoice.ReferenceCode,
            CurrencyRate = 1,
            SaleSystemCode = 5,
            IsQtyRegistration = false,
            RegistrationType = "ثبت بدون تسویه",
            Correspondent = new CorrespondentDto()
            {
                Code = request.AudienceCode ?? defaultCustomerCode,
            },
            CurrencyType = new CurrencyTypeDto()
            {
                Code = _tokenHelper.LoginInfo.BaseCurrencyCode
            },
            DocumentType = new DocumentTypeDto()
            {
                Code = invoice.DocumentTypeCode
            },
            Summary = request.Summary,
            CorrespondentTel = correspondentTel,
            CorrespondentTitle = correspondentTitle,
            IsShopMode = true,
            Items = items,
            Number = invoice.Number
        }, cancellationToken);

        // Runs after the invoice update. The order's code, tip, pager and type come from the
        // loaded order, so only the reservation fields change.
        await UpdateOrderingAsync(request, invoice.Serial, invoice.FiscalYear, order.Code, order.TipAmount, order.PagerNo,order.Type);
        
        return new BaseCommandResponse<bool>()
        {
            Data =true,
            Message = _translate.GetValue("ویرایش سفارش با موفقیت انجام شد")
        };
    }
    private async Task UpdateOrderingAsync(UpdateReserveOrderingHeaderCommand request, long invoiceSerial, short fiscalYear,long orderCode, decimal? tipAmount, int? pager, byte type)
    {
        var uow = _unitOfWorkContext.GetUnitOfWork();
        // A new entity is built from the passed values instead of changing the loaded order, and
        // then handed to UpdateAsync.
        var ordering = new Domain.Entities.Restaurant.Ordering(invoiceSerial, fiscalYear, tipAmount, pager, orderCode);
        ordering.SetReserveOrdering(type, request.Date, request.FromHour, request.ToHour, request.CeremonyType, request.GuestCount);
        await uow.OrderingRepository.UpdateAsync(ordering);
    }
    
    
}
