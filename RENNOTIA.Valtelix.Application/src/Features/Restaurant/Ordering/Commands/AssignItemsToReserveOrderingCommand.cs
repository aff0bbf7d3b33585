/*
 * Replaces the items of an existing shop invoice with the items of an ordering request, and can
 * settle it in the same call, all through MediatR messages. For each requested item the handler
 * looks up the main unit, a store and the modifier prices, builds a factor item and adds to a
 * running payable total. That total is rounded with the round setting, and the stored invoice
 * header is read so that UpdateFactorCommand can resend its fields along with the new items.
 * Settlement is sent after the update, and only when settlement lines were supplied.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using OrderingDtos=RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    /// <summary>
    /// Request message. A FiscalYear of 0 makes the handler use the logged-in user's current year.
    /// SettleItems may be null or empty, and then no settlement is sent.
    /// </summary>
    public class AssignItemsToReserveOrderingCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long InvoiceSerial { get; set; }
        public short FiscalYear { get; set; }
        public IEnumerable<OrderingDtos.OrderingItemParamDto> Items { get; set; }
        public IEnumerable<DTOs.Sale.ShopInvoice.ShopInvoiceSettlementItemParamDto> SettleItems { get; set; }
        public string Summary { get; set; }
        public bool IsCashDeskAutoPrint { get; set; }
        /// <summary>
        /// Written as text into every built item's SummeryRiz01; a null MenuCode is written as "0".
        /// </summary>
        public short? MenuCode { get; set; }

    }
    /// <summary>
    /// Handler for the request. It reads the round setting, modifiers, stores and the invoice, and
    /// sends one update and at most one settlement command.
    /// </summary>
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
            // The round setting is used twice: its RoundAmountBase drives SmartRound, and the same
            // base is sent with the update.
            var roundSetting = await _mediator.Send(new GetRoundSettingQuery());

            // Only the exact value 0 falls back to the login's current year; any other value is
            // used as given.
            short fiscalYear = request.FiscalYear == 0 ? _tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;
            // All modifier details are loaded once before the loop, so each item's modifier prices
            // are looked up in memory by code.
            var modifiers = await unitOfWork.ModifierRepository.GetDetailsByHeaderAsync(null, false);
            var factorItems = new List<DTOs.Base.Factor.FactorItemParamDto>();
            // Fetched once and used as the store for every service product that has no store of
            // its own.
            var topStore = await unitOfWork.StoreRepository.GetTopAsync();
            decimal sumPrice = 0;
            // Running payable total over all items, which is later clamped and rounded to get
            // RoundAmount.
            decimal pay = 0;
            foreach (var item in request.Items)
            {
                long unit = await unitOfWork.ProductRepository.GetMainUnit(item.ProductCode);
                bool isServices = await unitOfWork.ProductRepository.IsServicesAsync(item.ProductCode);
                // An item's StoreCode is used when ToLong(-1) gives a positive value. Otherwise a
                // service product takes the top store and any other product takes its own top
                // valid store from the repository.
                long store = item.StoreCode.ToLong(-1) > 0 ? item.StoreCode.Value : (isServices ? topStore : await unitOfWork.ProductRepository.GetTopValidStoreAsync(item.ProductCode));
                var modifierCollection = new List<FactorItemModifierParamDto>();
                // A null Modifiers list leaves the item's Modifiers null. A non-null list, even an
                // empty one, becomes a list of code and price pairs.
                if (item.Modifiers != null)
                {
                    foreach (var modifier in item.Modifiers)
                    {
                        modifierCollection.Add(new FactorItemModifierParamDto()
                        {
                            Code = modifier,
                            Price = modifiers.FirstOrDefault(x => x.Code == modifier)?.Price ?? 0
                        });
                    }
                }
                factorItems.Add(new DTOs.Base.Factor.FactorItemParamDto()
                {
                    Product = new DTOs.Base.Factor.FactorItemProductParamDto()
                    {
                        Code = item.ProductCode,
                        PropertyCode = item.ProductPropertyCode,
                    },
                    UnitCode = unit,
                    Qty = item.Qty,
                    Discount = item.Discount,
                    SumPrice = item.SumPrice,
                    Tax = item.Tax,
                    Toll = item.Toll,
                    Modifiers = item.Modifiers != null ? modifierCollection : null,
                    Summary = item.Summary,
                    StoreCode = store,
                    SummeryRiz01 = request.MenuCode?.ToString() ?? "0"
                });
                sumPrice += item.SumPrice;
                // Each item adds SumPrice minus Discount plus Tax, Toll and its modifier prices.
                // For example SumPrice 100, Discount 10, Tax 9, Toll 1 and two modifiers at 5 each
                // add 110 to pay.
                pay = pay + item.SumPrice - item.Discount + item.Tax + item.Toll + (item.Modifiers != null && item.Modifiers.Any() ? modifierCollection.Sum(x => x.Price) : 0);
            }
            // A negative total is raised to 0 before rounding.
            if (pay < 0) pay = 0;
            // Only Item2 of the SmartRound result is used, sent as RoundAmount.
            var calRound = _priceCalculatorService.SmartRound(pay, roundSetting.Data.RoundAmountBase);
            // The stored invoice supplies correspondent, date, time, reference, document type and
            // number. These are copied into the update unchanged.
            var shopInvoice = (await _mediator.Send(new GetShopInvoiceQuery { Serial = request.InvoiceSerial, FiscalYear = fiscalYear })).Data;
            // Currency is set to the login's base currency at rate 1, and the sale system to
            // Melroria, whatever the invoice held before.
            await _mediator.Send(new Features.Base.BaseFactor.Commands.UpdateFactorCommand()
            {
                Correspondent = new DTOs.General.Correspondent.CorrespondentDto()
                {
                    Code = shopInvoice.CorrespondentCode
                },
                CurrencyType = new DTOs.General.CurrencyType.CurrencyTypeDto()
                {
                    Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                },
                CurrencyRate = 1,
                Serial = request.InvoiceSerial,
                FiscalYear = fiscalYear,
                Date = shopInvoice.Date,
                Time = shopInvoice.Time,
                IsShopMode = true,
                ReferenceCode = shopInvoice.ReferenceCode,
                CorrespondentTel = shopInvoice.CorrespondentTel,
                CorrespondentTitle = shopInvoice.CorrespondentTitle,
                DocumentType = new DTOs.WareHouse.DocumentType.DocumentTypeDto()
                {
                    Code = shopInvoice.DocumentTypeCode
                },
                SaleSystemCode = (long)SaleSystemType.Melroria,
                IsQtyRegistration = false,
                RegistrationType = "ثبت بدون تسویه",
                Summary = request.Summary,
                Items = factorItems,
                Number = shopInvoice.Number,
                RoundAmount = calRound.Item2,
                RoundAmountBase = roundSetting.Data.RoundAmountBase
            });
            // Settlement is sent after the update, so it acts on the invoice with its new items.
            if (request.SettleItems != null && request.SettleItems.Any())
            {
                await _mediator.Send(new SettleOrderingCommand()
                {
                    InvoiceSerial = request.InvoiceSerial,
                    Details = request.SettleItems,
                    IsCashDeskAutoPrint = request.IsCashDeskAutoPrint,
                    FiscalYear = fiscalYear
                }, cancellationToken);
            }
            // Returns true with a translated message; the results of the sent commands are not
            // inspected.
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سفارش با موفقیت ثبت شد") };
        }
    }
}
