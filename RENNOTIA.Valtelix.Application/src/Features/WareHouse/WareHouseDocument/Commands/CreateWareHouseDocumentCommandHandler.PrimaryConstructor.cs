/*
 * Creates a warehouse document by translating the request into a CreateFactorCommand and sending
 * it through MediatR. The factor handler therefore does the actual creation. Line items are copied
 * one by one, related records are passed as DTOs carrying only a Code, and the fiscal year comes
 * from the login info rather than the request.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;

internal sealed class CreateWareHouseDocumentCommandHandler(
	ITokenHelper tokenHelper,
	IMediator mediator)
	: IRequestHandler<CreateWareHouseDocumentCommand, BaseCommandResponse<long>>
{
	public async Task<BaseCommandResponse<long>> Handle(CreateWareHouseDocumentCommand request,
		CancellationToken cancellationToken)
	{
		var currentYearStr = tokenHelper.LoginInfo.CurrentYear;
		// The login's CurrentYear is converted with ToShort, with -1 passed as its argument. The
		// result becomes FiscalYear below.
		short currentYear = ((object)currentYearStr).ToShort(-1);

		// Request.Items must be non-null for this loop. Each item keeps its Index, and the product
		// is referenced only by Id. Fields not listed here keep their defaults in
		// FactorItemParamDto.
		var items = new List<FactorItemParamDto>();
		foreach (var item in request.Items)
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

		// SaleSystemCode is always 1 for documents created here. RegistrationType is one of two
		// fixed strings, chosen by IsQtyRegistration.
		var createFactorCommand = new CreateFactorCommand
		{
			DocumentType = new DTOs.WareHouse.DocumentType.DocumentTypeDto { Code = request.DocumentTypeCode },
			Store = new DTOs.WareHouse.Store.StoreDto { Code = request.StoreCode },
			Correspondent = new DTOs.General.Correspondent.CorrespondentDto { Code = request.CorrespondentCode },
			CurrencyType = new DTOs.General.CurrencyType.CurrencyTypeDto { Code = request.CurrencyTypeCode },
			CurrencyRate = request.CurrencyRate,
			Number = request.Number,
			Serial = request.Serial,
			Date = request.Date,
			Time = request.Time,
			ReferenceCode = request.ReferenceCode,
			FiscalYear = currentYear,
			ToStoreCode = request.ToStoreCode,
			Summary = request.Summary,
			ProductDeliveryAddress = request.ProductDeliveryAddress,
			Correspondent2Code = request.Correspondent2Code,
			CorrespondentTel = request.CorrespondentTel,
			CorrespondentTitle = request.CorrespondentTitle,
			SaleSystemCode = 1L,

			Items = items,

			IsQtyRegistration = request.IsQtyRegistration,
			RegistrationType = request.IsQtyRegistration ? "ثبت تعدادی" : "ثبت بدون تسویه"
		};

		// The cancellation token is forwarded, so cancelling this request also cancels the factor
		// creation.
		var result = await mediator.Send(createFactorCommand, cancellationToken);
		// Only Data and Message are copied from the factor response. Anything else it carries is
		// dropped.
		return new BaseCommandResponse<long> { Data = result.Data, Message = result.Message };
	}
}
