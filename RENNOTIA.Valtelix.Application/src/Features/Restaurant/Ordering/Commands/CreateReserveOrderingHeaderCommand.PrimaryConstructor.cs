/*
 * Creates a reserve ordering by first creating a sale invoice (factor) and then an Ordering row
 * keyed by that invoice's serial. Handle picks the customer, either the audience code given or the
 * configured default, and maps the ordering type to a sale model code. That sale model must exist
 * and must carry a reserve document type. Handle then lines up the session's fiscal year before
 * reading it, and sends CreateFactorCommand through the mediator. The serial that command returns
 * is passed to CreateOrderingAsync, so the factor must be created before the Ordering row.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Restaurant;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

/// <summary>
/// Request built from the reserve-ordering parameter DTO plus the ordering type. The response's
/// Data is the new invoice serial.
/// </summary>
public class CreateReserveOrderingHeaderCommand : ReserveOrderingHeaderParamDto
    , IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Chooses the sale model code in Handle, and is stored on the Ordering row cast to a byte.
    /// </summary>
    public OrderingType Type { get; set; }
}

internal sealed class CreateReserveOrderingHeaderCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITokenHelper tokenHelper,
    ITranslate translate) : IRequestHandler<CreateReserveOrderingHeaderCommand,
    BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<long>> Handle(
        CreateReserveOrderingHeaderCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The default customer is read even when AudienceCode is set, because it is also the
        // fallback customer code placed on the factor below.
        var defaultCustomerResponse = await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken);
        long defaultCustomerCode = defaultCustomerResponse.Data.ToLong();

        CorrespondentDto? correspondent;
        // Whichever code is used, the lookup may return null. The phone number and name then stay
        // null on the factor, while the code is still sent.
        if (request.AudienceCode.HasValue)
        {
            correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.AudienceCode.Value, false);
        }
        else
        {
            correspondent = await unitOfWork.CorrespondentRepository.GetAsync(defaultCustomerCode, false);
        }

        string? correspondentTel = correspondent?.MobileNo;
        string? correspondentTitle = correspondent?.Name;

        // Hall gives 2, Delivery gives 1 and TakeAway gives 3. Any other value gives 0, which is
        // looked up like any other code and leads to the exception below if no sale model has it.
        short saleModelCode = request.Type switch
        {
            OrderingType.Hall => 2,
            OrderingType.Delivery => 1,
            OrderingType.TakeAway => 3,
            _ => 0
        };
        SaleModelDto? saleModel = await unitOfWork.SaleModelRepository.GetAsync(saleModelCode);
        if (saleModel == null)
        {
            throw new ApplicationException(_translate.GetValue("مدل فروش متناسب با نوع سفارش پیدا نشد"));
        }

        // Checked here because the factor casts this nullable value to long, which would throw if
        // it were null.
        if (saleModel.ReserveDocumentTypeCode == null)
        {
            throw new ApplicationException(_translate.GetValue("کد نوع سند رزرو در مدل فروش مشخص نشده است"));
        }

        // Runs before CurrentYear is read on the next line, so that any fiscal-year change it
        // sends happens first.
        await SetFiscalYearAsync();
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        long referenceCode = await unitOfWork.BaseFactorRepository.GetMaxReferenceCodeInDayAsync();

        // CreateFactorCommand
        var factorCommand = new CreateFactorCommand
        {
            ReferenceCode = referenceCode,
            IsShopMode = true,
            FiscalYear = fiscalYear,
            Date = DateTime.Now,
            Time = DateTime.Now.GetFullTime(),
            CurrencyRate = 1,
            SaleSystemCode = 5,
            IsQtyRegistration = false,
            RegistrationType = "ثبت بدون تسویه",
            DocumentType = new DocumentTypeDto
            {
                Code = (long)saleModel.ReserveDocumentTypeCode
            },
            CorrespondentTel = correspondentTel,
            CorrespondentTitle = correspondentTitle,
            Correspondent = new CorrespondentDto
            {
                Code = request.AudienceCode ?? defaultCustomerCode
            },
            CurrencyType = new CurrencyTypeDto
            {
                Code = _tokenHelper.LoginInfo.BaseCurrencyCode
            },
            Items = [],
            OrderingChannelCode = 1,
            SaleModelCode = saleModelCode,
            Summary = request.Summary,
        };

        // The factor's Data is the invoice serial. It becomes the Ordering key and is also the
        // value this handler returns.
        var factorResponse = await _mediator.Send(factorCommand, cancellationToken);
        long invoiceSerial = factorResponse.Data;

        // 3. ایجاد رکورد سفارش در جدول Ordering (در قالب Reserve Ordering)
        await CreateOrderingAsync(request, invoiceSerial, fiscalYear);

        return new BaseCommandResponse<long>
        {
            Data = invoiceSerial,
            Message = _translate.GetValue("ثبت سفارش با موفقیت انجام شد")
        };
    }

    /// <summary>
    /// Builds an Ordering from the invoice serial and fiscal year, with the other five constructor
    /// arguments null, then fills in the reserve details (type, date, hour range, ceremony type,
    /// guest count) and inserts it.
    /// </summary>
    private async Task CreateOrderingAsync(CreateReserveOrderingHeaderCommand request, long invoiceSerial, short fiscalYear)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        Domain.Entities.Restaurant.Ordering ordering = new(
            invoiceSerial,
            fiscalYear,
            null,
            null,
            null,
            null,
            null);

        // ست کردن ویژگی‌های رزرو
        ordering.SetReserveOrdering((byte)request.Type, request.Date, request.FromHour, request.ToHour, request.CeremonyType, request.GuestCount);
        await unitOfWork.OrderingRepository.InsertAsync(ordering);
    }

    /// <summary>
    /// A current fiscal year of 0 means none is defined, so it throws. If the year in the login
    /// token differs from the current one, it sends ChangeCurrentFiscalYearCommand with the current
    /// year's code.
    /// </summary>
    private async Task SetFiscalYearAsync()
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = await unitOfWork.FiscalYearRepository.GetCurrentAsync();

        if (fiscalYear == 0)
        {
            throw new ApplicationException("سال مالی تعریف نشده");
        }

        if (_tokenHelper.LoginInfo.CurrentYear.ToShort() != fiscalYear)
        {
            var changeFiscalYearCommand = new ChangeCurrentFiscalYearCommand
            {
                Code = fiscalYear
            };

            await _mediator.Send(changeFiscalYearCommand);
        }
    }
}
