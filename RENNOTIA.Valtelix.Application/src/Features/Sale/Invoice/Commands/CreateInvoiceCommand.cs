/*
 * Turns a sale-invoice request into the generic factor creation flow. The handler reads the fiscal
 * year from the login token and copies each request row into a FactorItemParamDto. It wraps the
 * document type, store, correspondent and currency codes into DTOs that hold only Code. The built
 * command then goes through CompleteAsync with the current unit of work, and the command that
 * comes back is dispatched through the mediator, whose long result becomes this handler's result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

/// <summary>
/// Adds no members of its own; every field the handler reads comes from InvoiceParamDto.
/// </summary>
public class CreateInvoiceCommand : InvoiceParamDto, IRequest<BaseCommandResponse<long>>
{
}

/// <summary>
/// Maps the sale-invoice request onto the generic CreateFactorCommand and relays its Data and
/// Message.
/// </summary>
internal sealed class CreateInvoiceCommandHandler(ITokenHelper tokenHelper, IMediator mediator, IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<CreateInvoiceCommand, BaseCommandResponse<long>>
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    /// <summary>
    /// Dispatches the built CreateFactorCommand, so the handler registered for that command
    /// produces the response relayed here.
    /// </summary>
    private readonly IMediator _mediator = mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    /// <summary>
    /// Order matters: CompleteAsync is awaited first, and the object it returns, not insertRequest
    /// itself, is what the mediator sends.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateInvoiceCommand request, CancellationToken cancellationToken)
    {
        // Unlike ClearErrorsInvoiceCommand, the token year goes through ToShort(-1) before it is
        // set as the factor's FiscalYear.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // Items keep the request order, and each Index is copied from its row rather than
        // renumbered, so duplicate or gapped indexes pass through unchanged.
        var itemsDto = new List<FactorItemParamDto>();

        // A null Items throws NullReferenceException here; an empty list yields an empty Items
        // list in the factor command.
        foreach (var row in request.Items)
        {
            // The product carries only its Id. Other product fields stay at their defaults.
            itemsDto.Add(new FactorItemParamDto
            {
                Index = row.Index,
                Product = new FactorItemProductParamDto
                {
                    Id = row.ProductId,
                },
                UnitCode = row.UnitCode,
                Qty = row.Qty,
                QtyInMainUnit = row.QtyInMainUnit,
                ProductExpireDate = row.ProductExpireDate,
                ProductTrackingCode = row.ProductTrackingCode,
                ProductTrackingDate = row.ProductTrackingDate,
                ProductSerialNumber = row.ProductSerialNumber,
                SumPrice = row.SumPrice,
                Discount = row.Discount,
                Tax = row.Tax,
                Toll = row.Toll,
                Summary = row.Summary
            });
        }

        // The nested DTOs carry only a Code. FiscalYear comes from the login token, not the
        // request. Every invoice created here gets SaleSystemCode 1, IsQtyRegistration false and
        // the fixed "ثبت بدون تسویه" registration type.
        var insertRequest = new CreateFactorCommand
        {
            DocumentType = new DocumentTypeDto
            {
                Code = request.DocumentTypeCode
            },
            Store = new StoreDto
            {
                Code = request.StoreCode
            },
            Correspondent = new CorrespondentDto
            {
                Code = request.CorrespondentCode
            },
            CurrencyType = new CurrencyTypeDto
            {
                Code = request.CurrencyTypeCode
            },
            CurrencyRate = request.CurrencyRate,

            Number = request.Number,
            Serial = request.Serial,
            Date = request.Date,
            Time = request.Time,
            ReferenceCode = request.ReferenceCode,
            FiscalYear = fiscalYear,
            Summary = request.Summary,
            ProductDeliveryAddress = request.ProductDeliveryAddress,
            Correspondent2Code = request.Correspondent2Code,
            CorrespondentTel = request.CorrespondentTel,
            CorrespondentTitle = request.CorrespondentTitle,
            SaleSystemCode = (long)SaleSystemType.Trade,
            Items = itemsDto,
            IsQtyRegistration = false,
            RegistrationType = "ثبت بدون تسویه",
            MarketerCode = request.MarketerCode,
            ShoppingCenterCode = request.ShoppingCenterCode
        };

        // The cancellation token is passed through. The inner response is copied without any check
        // of its result.
        var response = await _mediator.Send(await insertRequest.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);

        // A new response is built holding only Data and Message; any other fields of the inner
        // response stay at their defaults here.
        return new BaseCommandResponse<long>
        {
            Data = response.Data,
            Message = response.Message
        };
    }
}
