/*
 * Creates a reserve-type restaurant order in two steps: it first records an empty sale invoice
 * through CreateFactorCommand, then stores an Ordering row that holds that invoice's serial and
 * fiscal year. The handler resolves the customer, which is the request's audience or else the
 * "DefaultCustomer" key value, and maps the order type to a sale model whose reserve document type
 * sets the invoice document type. Before it reads the fiscal year from the login info,
 * SetFiscalYearAsync checks that a current fiscal year exists and, if the login's year differs,
 * sends ChangeCurrentFiscalYearCommand.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// Carries the reservation fields inherited from ReserveOrderingHeaderParamDto plus the order type
/// that selects the sale model; the handler returns the new invoice serial.
/// </summary>
public class CreateReserveOrderingHeaderCommand : ReserveOrderingHeaderParamDto, IRequest<BaseCommandResponse<long>>
{
    public OrderingType Type { get; set; }
}

internal sealed class CreateReserveOrderingHeaderCommandHandler : IRequestHandler<CreateReserveOrderingHeaderCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateReserveOrderingHeaderCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                     IMediator mediator,
                                                     ITokenHelper tokenHelper,
                                                     ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateReserveOrderingHeaderCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // invoiceSerial is left unassigned here and is only set from the invoice creation result;
        // the default customer code is read even when an audience code is supplied, because the
        // invoice's correspondent code falls back to it.
        long invoiceSerial, defaultCustomerCode = (await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken)).Data.ToLong();

        string? correspondentTel;
        string? correspondentTitle;
        // If the correspondent lookup finds nothing, the phone and title stay null and the invoice
        // is still created with the chosen code.
        if (request.AudienceCode != null)
        {
            CorrespondentDto? correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.AudienceCode.Value);
            correspondentTel = correspondent?.MobileNo;
            correspondentTitle = correspondent?.Name;
        }
        else
        {
            CorrespondentDto? correspondent = await unitOfWork.CorrespondentRepository.GetAsync(defaultCustomerCode);
            correspondentTel = correspondent?.MobileNo;
            correspondentTitle = correspondent?.Name;
        }

        // Hall maps to sale model 2, Delivery to 1 and TakeAway to 3; any other type gives 0, so
        // it only succeeds if a sale model with code 0 exists.
        short saleModelCode = request.Type == OrderingType.Hall ? (short)2 : request.Type == OrderingType.Delivery ? (short)1 : request.Type == OrderingType.TakeAway ? (short)3 : (short)0;

        Application.DTOs.Sale.SaleModel.SaleModelDto? saleModel = await unitOfWork.SaleModelRepository.GetAsync(saleModelCode);
        if (saleModel == null)
            throw new ApplicationException(_translate.GetValue("مدل فروش متناسب با نوع سفارش پیدا نشد"));

        // This check is why GetValueOrDefault below always yields the configured reserve document
        // type and never the default.
        if (!saleModel.ReserveDocumentTypeCode.HasValue)
            throw new ApplicationException(_translate.GetValue("کد نوع سند رزرو در مدل فروش مشخص نشده است"));

        // Must run before the next line so that any fiscal year change it sends happens before the
        // year is read for the invoice and the ordering.
        await SetFiscalYearAsync();
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        long invoiceReferenceCode = await unitOfWork.BaseFactorRepository.GetMaxReferenceCodeInDayAsync();

        // The invoice is created with no items, a currency rate of 1 in the login's base currency,
        // channel 1, and DateTime.Now read separately for date and time.
        BaseCommandResponse<long> createFactorResult = await _mediator.Send(
            new CreateFactorCommand
            {
                ReferenceCode = invoiceReferenceCode,
                IsShopMode = true,
                FiscalYear = fiscalYear,
                Date = DateTime.Now,
                Time = DateTime.Now.GetFullTime(),
                DocumentType = new DocumentTypeDto { Code = saleModel.ReserveDocumentTypeCode.GetValueOrDefault() },
                Correspondent = new CorrespondentDto { Code = request.AudienceCode != null ? request.AudienceCode.Value : defaultCustomerCode },
                CorrespondentTel = correspondentTel,
                CorrespondentTitle = correspondentTitle,
                CurrencyRate = 1.0M,
                CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                Items = [],
                OrderingChannelCode = 1,
                SaleModelCode = saleModelCode,
                SaleSystemCode = (long)SaleSystemType.Melroria,
                Summary = request.Summary,
                IsQtyRegistration = false,
                RegistrationType = "ثبت بدون تسویه"
            }, cancellationToken);

        // The result is used without checking its status, so whatever Data holds becomes the
        // serial that links the ordering.
        invoiceSerial = createFactorResult.Data;

        // Runs only after the invoice exists, because the ordering is keyed by that invoice's
        // serial and fiscal year.
        await CreateOrderingAsync(request, invoiceSerial, fiscalYear);

        return new BaseCommandResponse<long> { Data = invoiceSerial, Message = _translate.GetValue("ثبت سفارش با موفقیت انجام شد") };
    }

    /// <summary>
    /// Builds the Ordering entity for the invoice and attaches the reservation details; the order
    /// type enum is narrowed to a byte for storage.
    /// </summary>
    private async Task CreateOrderingAsync(CreateReserveOrderingHeaderCommand request, long invoiceSerial, short fiscalYear)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.Ordering ordering = new global::RENNOTIA.Valtelix.Domain.Entities.Restaurant.Ordering(invoiceSerial, fiscalYear);
        ordering.SetReserveOrdering((byte)request.Type, request.Date, request.FromHour, request.ToHour, request.CeremonyType, request.GuestCount);
        await unitOfWork.OrderingRepository.InsertAsync(ordering);
    }

    /// <summary>
    /// Throws when no current fiscal year is defined, which the repository reports as 0; otherwise
    /// it aligns the login's year with the current one only when they differ.
    /// </summary>
    private async Task SetFiscalYearAsync()
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        short currentFiscalYear = await unitOfWork.FiscalYearRepository.GetCurrentAsync();
        if (currentFiscalYear == 0)
            throw new ApplicationException("سال مالی تعریف نشده");

        if (_tokenHelper.LoginInfo.CurrentYear.ToShort() != currentFiscalYear)
            await _mediator.Send(new ChangeCurrentFiscalYearCommand { Code = currentFiscalYear });
    }
}
