/*
 * Settles a restaurant order's sales invoice, first rewriting the invoice when the request carries
 * per-line discount overrides or a tip product. In that case it rebuilds the invoice lines from
 * the stored shop invoice, adds the tip as an extra line, rounds the payable total and sends
 * UpdateFactorCommand. After that, every request stores a positive tip amount, sends
 * SettleShopInvoiceCommand and, if asked, triggers the after-settlement user task. For
 * non-reserved orders it then records the end date and sets the invoice's certained state. All
 * repository calls go through the unit of work from the shared context, which
 * ExecuteValtelixRobotAsync fetches again.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using static Utils.TextExtensions;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    internal sealed class SettleOrderingCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IMediator mediator,
        ITokenHelper tokenHelper,
        ITranslate translate,
        IPriceCalculatorService priceCalculatorService
    ) : IRequestHandler<SettleOrderingCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(
            SettleOrderingCommand request,
            CancellationToken cancellationToken
        )
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The round setting supplies RoundAmountBase, which is passed to SmartRound and also
            // stored on the rewritten invoice.
            var roundSetting = await mediator.Send(new GetRoundSettingQuery());
            // A fiscal year of 0 means none was given, so the login's current year is used; the
            // same value is used for every later lookup in Handle.
            var fiscalYear = request.FiscalYear == 0 ? tokenHelper.LoginInfo.CurrentYear.ToShort() : request.FiscalYear;
            var baseCurrencyDecimalCount = tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            // Because && binds tighter than ||, the invoice is rewritten when the discount list is
            // non-empty or a tip is present; a null or empty list with no tip skips straight to
            // settlement.
            if (request.Discount != null && request.Discount.Any() || request.Tip != null)
            {
                // The stored invoice is the source of every line and header field; only the
                // discount, tax and toll of matching lines can be overridden by the request.
                var response = await mediator.Send(new GetShopInvoiceQuery
                {
                    FiscalYear = fiscalYear,
                    Serial = request.InvoiceSerial
                }, cancellationToken);

                var invoice = response.Data;

                var factorItems = new List<FactorItemParamDto>();

                foreach (var item in invoice.Items)
                {
                    // Overrides are matched on the invoice line's Code, not the product code; with
                    // duplicate codes the first entry wins, and a line with no entry keeps its own
                    // discount, tax and toll.
                    var discountItem = request.Discount?.FirstOrDefault(x => x.Code == item.Code);

                    factorItems.Add(new FactorItemParamDto
                    {
                        Product = new FactorItemProductParamDto
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode
                        },

                        UnitCode = item.UnitCode,
                        Qty = item.Qty,
                        Discount = discountItem?.Discount ?? item.Discount,
                        SumPrice = item.SumPrice,
                        Tax = discountItem?.Tax ?? item.Tax,
                        Toll = discountItem?.Toll ?? item.Toll,
                        Modifiers = item.Modifiers?.Select(x => new FactorItemModifierParamDto
                        {
                            Code = x.Code,
                            Price = x.Price,
                        }),
                        Summary = item.Summary,
                        StoreCode = item.StoreCode,
                        Code = item.Code
                    });
                }

                if (request.Tip != null)
                {
                    // The tip line always uses the tip product's main unit, since the request
                    // carries no unit.
                    var mainUnitCode = await unitOfWork.ProductRepository.GetMainUnit(request.Tip.ProductCode);

                    //تسویه بصورت پیش فرض
                    var defaultStoreCode = await unitOfWork.StoreRepository.GetTopAsync();

                    // The tip becomes an extra invoice line with no modifiers and no line Code, so
                    // it cannot be matched by a discount override.
                    factorItems.Add(new FactorItemParamDto
                    {
                        Product = new FactorItemProductParamDto
                        {
                            Code = request.Tip.ProductCode,
                            PropertyCode = request.Tip.ProductPropertyCode
                        },

                        UnitCode = mainUnitCode,
                        Qty = request.Tip.Qty,
                        Discount = request.Tip.Discount,
                        SumPrice = request.Tip.SumPrice,
                        Tax = request.Tip.Tax,
                        Toll = request.Tip.Toll,
                        StoreCode = defaultStoreCode
                    });
                }

                decimal factorSumPrice = 0;
                decimal factorSumPayment = 0;

                foreach (var item in factorItems)
                {
                    factorSumPrice += item.SumPrice;
                    // Each line adds SumPrice minus Discount plus Tax, Toll and the prices of its
                    // modifiers; for example 100 − 10 + 9 + 0 + 5 gives 104.
                    factorSumPayment += item.SumPrice - item.Discount +
                                item.Tax +
                                item.Toll +
                                ((item.Modifiers != null && item.Modifiers.Any()) ? item.Modifiers.Sum(x => x.Price) : decimal.Zero);
                }

                // A total that discounts push below zero is clamped to 0 before rounding, so
                // SmartRound never gets a negative amount.
                if (factorSumPayment < 0)
                {
                    factorSumPayment = 0;
                }

                // Only Item2 of the SmartRound result is used, as the invoice's RoundAmount.
                var roundItem = priceCalculatorService.SmartRound(factorSumPayment, roundSetting.Data.RoundAmountBase);

                // The header is copied from the stored invoice so the rewrite keeps its date,
                // time, number and correspondent, while the currency is forced to the login's base
                // currency at rate 1.
                await mediator.Send(new UpdateFactorCommand
                {
                    FiscalYear = invoice.FiscalYear,
                    Serial = invoice.Serial,
                    Date = invoice.Date,
                    Time = invoice.Time,
                    ReferenceCode = invoice.ReferenceCode,
                    CurrencyRate = decimal.One,
                    SaleSystemCode = 5,
                    IsQtyRegistration = false,
                    RegistrationType = "ثبت بدون تسویه",
                    Correspondent = new CorrespondentDto
                    {
                        Code = invoice.CorrespondentCode
                    },
                    CurrencyType = new CurrencyTypeDto
                    {
                        Code = tokenHelper.LoginInfo.BaseCurrencyCode,
                    },
                    DocumentType = new DocumentTypeDto
                    {
                        Code = invoice.DocumentTypeCode,
                    },
                    Summary = invoice.Summary,
                    CorrespondentTel = invoice.CorrespondentTel,
                    CorrespondentTitle = invoice.CorrespondentTitle,
                    IsShopMode = true,
                    Items = factorItems,
                    Number = invoice.Number,
                    RoundAmount = roundItem.Item2,
                    RoundAmountBase = roundSetting.Data.RoundAmountBase
                }, cancellationToken);

            }

            if (request.TipAmount.HasValue)
            {
                // A zero or negative tip amount leaves the stored tip unchanged.
                if (request.TipAmount.Value > 0)
                {
                    await unitOfWork.OrderingRepository.UpdateTipAsync(request.InvoiceSerial, fiscalYear, request.TipAmount.Value);
                }
            }

            // Settlement runs whether or not the invoice was rewritten above, so a rewrite always
            // comes before it.
            await mediator.Send(new SettleShopInvoiceCommand
            {
                Serial = request.InvoiceSerial,
                Details = request.Details,
                SaleSystemCode = 5, //رستوران
                FiscalYear = fiscalYear,
            }, cancellationToken);

            if (request.IsCashDeskAutoPrint)
            {
                // The user task is triggered only after settlement has been sent, so it sees the
                // settled invoice.
                await ExecuteValtelixRobotAsync(request.InvoiceSerial);
            }

            //لغو رزرو
            if (!(await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear)).IsReserve)
            {
                // Only orders that are not reservations get an end date and are marked certained;
                // a reserved order stays open after settlement.
                await unitOfWork.OrderingRepository.UpdateEndDateAsync(request.InvoiceSerial, fiscalYear);

                await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(request.InvoiceSerial, fiscalYear, true);
            }

            return new BaseCommandResponse<bool>
            {
                Message = translate.GetValue("تسویه صورتحساب با موفقیت انجام شد")
            };
        }

        #region Methods

        /// <summary>
        /// Collects the hall, sale model and stores of the invoice into a robot model and sends
        /// ExecuteOnEventUserTaskCommand with the AfterOrderingSettlement trigger for the logged-in
        /// user. The fiscal year comes from the login, not from the request.
        /// </summary>
        private async Task ExecuteValtelixRobotAsync(long serial)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            var issuerUserCode = tokenHelper.LoginInfo.UserCode;
            var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();

            var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(serial, fiscalYear);
            var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(serial, fiscalYear);
            var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, fiscalYear);

            // Stores are joined with commas, so stores 1 and 3 become "1,3"; the null-forgiving
            // marks only silence warnings and do not stop null values from being stored.
            var robotItems = new Dictionary<string, object>
            {
                { "Serial", serial },
                { "FiscalYear", tokenHelper.LoginInfo.CurrentYear.ToShort() },
                { "IsCashDeskAutoPrint", true },
                { "HallCode", hallCode! },
                { "SaleModelCode", saleModelCode! },
                {
                    "Stores", string.Join(",", stores)
                }
            };

            await mediator.Send(new ExecuteOnEventUserTaskCommand
            {
                TriggerType = UserTaskTriggerType.AfterOrderingSettlement,
                EventUserCode = issuerUserCode,
                RobotModel = robotItems
            });
        }

        #endregion
    }
}
