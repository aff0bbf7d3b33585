/*
 * Rewrites the item list of an existing shop invoice from an ordering request and can then settle
 * it. The handler loads the rounding setting, the fiscal year and the modifier prices. It turns
 * each requested item into a factor item line and adds up a payable total. That total is floored
 * at zero and rounded. The stored invoice header is read back so that UpdateFactorCommand resends
 * its correspondent, date, time, number and document type unchanged along with the new items.
 * SettleOrderingCommand is sent only after the update, and only when settlement lines are
 * supplied.
 */
using Utils;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class AssignItemsToReserveOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
	public long InvoiceSerial { get; set; }
	public short FiscalYear { get; set; }
	public IEnumerable<OrderingItemParamDto> Items { get; set; }
	public IEnumerable<ShopInvoiceSettlementItemParamDto> SettleItems { get; set; }
	public string Summary { get; set; }
	public bool IsCashDeskAutoPrint { get; set; }
	public short? MenuCode { get; set; }
}
internal sealed class AssignItemsToReserveOrderingCommandHandler : IRequestHandler<AssignItemsToReserveOrderingCommand, BaseCommandResponse<bool>>
{
	private readonly IMediator _mediator;
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly ITokenHelper _tokenHelper;
	private readonly ITranslate _translate;
	private readonly IPriceCalculatorService _priceCalculatorService;

	public AssignItemsToReserveOrderingCommandHandler(IMediator mediator, IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IPriceCalculatorService priceCalculatorService)
	{
		_mediator = mediator;
		_unitOfWorkContext = unitOfWorkContext;
		_tokenHelper = tokenHelper;
		_translate = translate;
		_priceCalculatorService = priceCalculatorService;
	}
	public async Task<BaseCommandResponse<bool>> Handle(AssignItemsToReserveOrderingCommand request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		//get round data
		var roundSetting = await _mediator.Send(new GetRoundSettingQuery());

		// A FiscalYear of 0 means "not given", so the current year from the login token is used
		// for both the invoice lookup and the update.
		var fiscalYear = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;

		// The modifier details are loaded once for the whole request. Each item modifier code is
		// matched against them, and a code with no match is priced at 0.
		var modifiers = await unitOfWork.ModifierRepository.GetDetailsByHeaderAsync();

		//field for add factor items
		var factorItems = new List<FactorItemParamDto>();

		//define top store
		var topStore = await unitOfWork.StoreRepository.GetTopAsync();

		decimal sumPrice = default;
		// pay is the amount that gets rounded below. Unlike sumPrice, it includes discount, tax,
		// toll and modifier prices.
		decimal pay = default;
		foreach (var item in request.Items)
		{
			// Each item costs three product lookups: its main unit, its top valid store and
			// whether it is a service.
			var unit = await unitOfWork.ProductRepository.GetMainUnit(item.ProductCode);
			var store = await unitOfWork.ProductRepository.GetTopValidStoreAsync(item.ProductCode);
			var isServices = await unitOfWork.ProductRepository.IsServicesAsync(item.ProductCode);

			var mod = new List<FactorItemModifierParamDto>();
			// A null modifier list stays null on the factor item, while an empty list becomes an
			// empty list.
			if (item.Modifiers != null)
			{
				foreach (var modifier in item.Modifiers)
					mod.Add(new FactorItemModifierParamDto { Code = modifier, Price = modifiers.FirstOrDefault(x => x.Code == modifier)?.Price ?? 0 });
			}

			factorItems.Add(new FactorItemParamDto
			{
				Product = new FactorItemProductParamDto { Code = item.ProductCode, PropertyCode = item.ProductPropertyCode },
				UnitCode = unit,
				Qty = item.Qty,
				Discount = item.Discount,
				SumPrice = item.SumPrice,
				Tax = item.Tax,
				Toll = item.Toll,
				Modifiers = item.Modifiers != null ? mod : null,
				Summary = item.Summary,
				StoreCode = isServices ? topStore : store,
				SummeryRiz01 = request.MenuCode != null ? request.MenuCode.ToString() : "0",
			});
			sumPrice += item.SumPrice;
			// SumPrice is taken as the line total and is not multiplied by Qty. For example,
			// SumPrice 100, Discount 10, Tax 5, Toll 2 and modifiers priced 3 and 4 add 100 - 10 +
			// 5 + 2 + 7 = 104.
			pay += item.SumPrice - item.Discount + item.Tax + item.Toll + (item.Modifiers != null && item.Modifiers.Any() ? mod.Sum(x => x.Price) : 0);
		}

		// Discounts can push the total below zero, so it is clamped before rounding. The rounding
		// never works on a negative amount.
		if (pay < 0) pay = 0;

		// Only the RoundAmount part of the result is passed on. The total itself is recomputed
		// from the items by the update command.
		var calRound = _priceCalculatorService.SmartRound(pay, roundSetting.Data.RoundAmountBase);

		//get invoice main
		var invoiceShop = (await _mediator.Send(new GetShopInvoiceQuery { Serial = request.InvoiceSerial, FiscalYear = fiscalYear })).Data;

		// The currency is the login's base currency with a fixed rate of 1. The header fields come
		// from the invoice read just above, so only the items, summary and rounding change.
		await _mediator.Send(new UpdateFactorCommand
		{
			Correspondent = new CorrespondentDto { Code = invoiceShop.CorrespondentCode },
			CurrencyType = new CurrencyTypeDto
			{
				Code = _tokenHelper.LoginInfo.BaseCurrencyCode
			},
			CurrencyRate = 1M,
			Serial = request.InvoiceSerial,
			FiscalYear = fiscalYear,
			Date = invoiceShop.Date,
			Time = invoiceShop.Time,
			IsShopMode = true,
			ReferenceCode = invoiceShop.ReferenceCode,
			CorrespondentTel = invoiceShop.CorrespondentTel,
			CorrespondentTitle = invoiceShop.CorrespondentTitle,
			DocumentType = new DocumentTypeDto { Code = invoiceShop.DocumentTypeCode },
			SaleSystemCode = 5,
			IsQtyRegistration = false,
			RegistrationType = "ثبت بدون تسویه",
			Summary = request.Summary,
			Items = factorItems,
			Number = invoiceShop.Number,
			RoundAmount = calRound.RoundAmount,
			RoundAmountBase = roundSetting.Data.RoundAmountBase,
		});


		//ثبت اگر فاکتور تسویه کامل باشد
		if (request.SettleItems != null && (request.SettleItems.Any()))
			await _mediator.Send(new SettleOrderingCommand
			{
				InvoiceSerial = request.InvoiceSerial,
				Details = request.SettleItems,
				IsCashDeskAutoPrint = request.IsCashDeskAutoPrint,
				FiscalYear = fiscalYear,
			}, cancellationToken);

		return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سفارش با موفقیت ثبت شد") };
	}
}
