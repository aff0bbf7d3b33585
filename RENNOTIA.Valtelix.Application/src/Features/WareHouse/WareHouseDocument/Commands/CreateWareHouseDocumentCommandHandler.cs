/*
 * Creates a warehouse document by turning the incoming warehouse command into the general
 * factor-creation command and sending it through MediatR. Header fields and item lines are copied
 * from the request onto the factor command. The fiscal year is taken from the logged-in user's
 * token instead of the request. The command is completed against the current unit of work before
 * it is sent, and the factor result is repackaged as this handler's response.
 */
using System.Collections.Generic;

using AutoMapper;

using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

internal sealed class CreateWareHouseDocumentCommandHandler : IRequestHandler<CreateWareHouseDocumentCommand, BaseCommandResponse<long>>
{
    #region Field And Ctor
    private ITokenHelper _tokenHelper;
    private readonly IMediator _mediator;
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public CreateWareHouseDocumentCommandHandler(ITokenHelper tokenHelper, IMediator mediator, IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _mediator = mediator;
    }
    #endregion



    public async Task<BaseCommandResponse<long>> Handle(CreateWareHouseDocumentCommand request, CancellationToken cancellationToken)
    {
        // The fiscal year comes from the current token's login info, not from the request, so the
        // caller cannot choose the year a document is filed under.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        
        List<FactorItemParamDto> items = new();
        // Each request item becomes exactly one factor item, and Index is passed through
        // unchanged, so line order and numbering stay as the caller sent them. An empty Items list
        // yields an empty item list. The product is referenced only by its Id.
        foreach (var item in request.Items)
        {
            items.Add(new FactorItemParamDto
            {
                Index = item.Index,
                Product = new FactorItemProductParamDto { Id = item.ProductId },
                UnitCode = item.UnitCode,
                Qty = item.Qty,
                QtyInMainUnit = item.QtyInMainUnit,
                ProductExpireDate = item.ProductExpireDate,
                ProductTrackingCode = item.ProductTrackingCode,
                ProductTrackingDate = item.ProductTrackingDate,
                ProductSerialNumber = item.ProductSerialNumber,
                SumPrice = item.SumPrice,
                Summary = item.Summary
            });
        }

        // Only Code is set on the document type, store, correspondent and currency DTOs.
        // SaleSystemCode is fixed to Trade whatever the request holds. The RegistrationType label
        // is chosen by IsQtyRegistration.
        CreateFactorCommand command = new()
        {
            DocumentType = new DocumentTypeDto { Code = request.DocumentTypeCode },
            Store = new StoreDto { Code = request.StoreCode },
            Correspondent = new CorrespondentDto { Code = request.CorrespondentCode },
            CurrencyType = new CurrencyTypeDto { Code = request.CurrencyTypeCode },
            CurrencyRate = request.CurrencyRate,
            Number = request.Number,
            Serial = request.Serial,
            Date = request.Date,
            Time = request.Time,
            ReferenceCode = request.ReferenceCode,
            FiscalYear = fiscalYear,
            ToStoreCode = request.ToStoreCode,
            Summary = request.Summary,
            ProductDeliveryAddress = request.ProductDeliveryAddress,

            Correspondent2Code = request.Correspondent2Code,
            CorrespondentTel = request.CorrespondentTel,
            CorrespondentTitle = request.CorrespondentTitle,

            SaleSystemCode = (long)SaleSystemType.Trade,
            Items = items,
            IsQtyRegistration = request.IsQtyRegistration,
            RegistrationType = request.IsQtyRegistration ? "ثبت تعدادی" : "ثبت بدون تسویه"
        };

        // CompleteAsync is awaited first, and its result is what gets sent, so sending starts only
        // after completion ends. The cancellation token reaches only the send.
        var savedResult = await _mediator.Send(await command.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);
        // Only Data and Message from the factor result are copied into the returned response.
        return new BaseCommandResponse<long>
        {
            Data = savedResult.Data,
            Message = savedResult.Message,
        };
    }
}
