/*
 * Settles the invoice behind a restaurant ordering. When the request carries per-item discounts or
 * a tip item, the invoice is reloaded and every item is rebuilt with any matching overrides. The
 * tip is appended, the total is rounded, and the whole invoice is resubmitted through
 * UpdateFactorCommand before settlement. After that, a positive tip amount is stored and
 * SettleShopInvoiceCommand is sent. An auto-print user task may then be fired, and orderings that
 * are not reservations get an end date and are marked certained. Because the update runs first,
 * settlement works on the updated items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.ICalculators;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

internal sealed class SettleOrderingCommandHandler : IRequestHandler<SettleOrderingCommand, BaseCommandResponse<bool>> {
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    /// <summary>
    /// Used only to round the rebuilt invoice total in the discount or tip branch.
    /// </summary>
    private readonly IPriceCalculatorService _priceCalculatorService;

    public SettleOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate, IPriceCalculatorService priceCalculatorService) {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
        _priceCalculatorService = priceCalculatorService;
    }

    public async Task<BaseCommandResponse<bool>> Handle(SettleOrderingCommand request, CancellationToken cancellationToken) {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Fetched on every call, but its RoundAmountBase is read only in the discount or tip
        // branch, both for rounding and for the update command.
        BaseCommandResponse<RoundSettingDto> roundSetting = await _mediator.Send(new GetRoundSettingQuery());
        // A FiscalYear of 0 means the request picked none, so the current year from the login
        // token is used; the resolved year then drives the invoice lookup, tip, settlement and
        // ordering updates.
        short fiscalYear = ((request.FiscalYear == 0) ? _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) : request.FiscalYear);

        // The invoice is rebuilt only when there is at least one discount entry or a tip item; a
        // request that carries only TipAmount skips this block.
        if ((request.Discount != null && request.Discount.Any()) || request.Tip != null) {
            // Get Invoice
            BaseCommandResponse<ShopInvoiceDto> res = await _mediator.Send(new GetShopInvoiceQuery {
                FiscalYear = fiscalYear,
                Serial = request.InvoiceSerial
            }, cancellationToken: cancellationToken);

            ShopInvoiceDto invoice = res.Data;

            // Convert
            List<FactorItemParamDto> factorItems = [];
            // Every existing item is copied, changed or not, so the update receives the full item
            // list; modifiers, summary, store and item Code are carried over unchanged.
            foreach (ShopInvoiceItemDto item in invoice.Items) {
                // Overrides are matched on the invoice item's Code, not the product code. If
                // several entries share a Code, the first one wins. With no match, the item's own
                // discount, tax and toll are kept.
                OrderingSettlementDiscountParamDto? discountParam = request.Discount?.FirstOrDefault(x => x.Code == item.Code);
                factorItems.Add(new FactorItemParamDto {
                    Product = new FactorItemProductParamDto {
                        Code = item.ProductCode,
                        PropertyCode = item.ProductPropertyCode
                    },
                    UnitCode = item.UnitCode,
                    Qty = item.Qty,
                    Discount = discountParam?.Discount ?? item.Discount,
                    SumPrice = item.SumPrice,
                    Tax = discountParam?.Tax ?? item.Tax,
                    Toll = discountParam?.Toll ?? item.Toll,
                    Modifiers = item.Modifiers?.Select(x => new FactorItemModifierParamDto {
                        Code = x.Code,
                        Price = x.Price
                    }),

                    Summary = item.Summary,
                    StoreCode = item.StoreCode,
                    Code = item.Code


                });
            }

            if (request.Tip != null) {
                // The tip line takes the product's main unit and the store returned by
                // GetTopAsync, and it has no item Code or modifiers.
                long mainUnitCode = await unitOfWork.ProductRepository.GetMainUnit(request.Tip.ProductCode);
                long storeTopCode = await unitOfWork.StoreRepository.GetTopAsync();
                factorItems.Add(new FactorItemParamDto {
                    Product = new FactorItemProductParamDto {
                        Code = request.Tip.ProductCode,
                        PropertyCode = request.Tip.ProductPropertyCode
                    },
                    UnitCode = mainUnitCode,
                    Qty = request.Tip.Qty,
                    Discount = request.Tip.Discount,
                    SumPrice = request.Tip.SumPrice,
                    Tax = request.Tip.Tax,
                    Toll = request.Tip.Toll,
                    StoreCode = storeTopCode
                });
            }

            decimal finalAmount = 0;
            foreach (FactorItemParamDto item in factorItems) {
                // Each line adds its price less discount plus tax, toll and modifier prices; e.g.
                // SumPrice 100, Discount 10, Tax 9, Toll 3 and modifiers 5 and 2 give 109.
                finalAmount += item.SumPrice - item.Discount + item.Tax + item.Toll + ((item.Modifiers != null && item.Modifiers.Any()) ? item.Modifiers.Sum(x => x.Price) : 0m);
            }

            // A negative total, such as one where discounts exceed prices, is raised to 0 before
            // rounding. Only the rounding difference is then sent to the update as RoundAmount,
            // together with the round base.
            if (finalAmount < 0) {
                finalAmount = 0;
            }

            // Round
            (decimal roundedAmount, decimal roundingDifference) = _priceCalculatorService.SmartRound(finalAmount, roundSetting.Data.RoundAmountBase);

            // Update Invoice
            await _mediator.Send(new UpdateFactorCommand {
                FiscalYear = invoice.FiscalYear,
                Serial = invoice.Serial,
                Date = invoice.Date,
                Time = invoice.Time,
                ReferenceCode = invoice.ReferenceCode,
                CurrencyRate = 1.0m,
                SaleSystemCode = (long)SaleSystemType.Melroria,
                IsQtyRegistration = false,
                RegistrationType = "ثبت بدون تسویه",
                Correspondent = new CorrespondentDto {
                    Code = invoice.CorrespondentCode
                },
                CurrencyType = new CurrencyTypeDto {
                    Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                },
                DocumentType = new DocumentTypeDto {
                    Code = invoice.DocumentTypeCode
                },
                Summary = invoice.Summary,
                CorrespondentTel = invoice.CorrespondentTel,
                CorrespondentTitle = invoice.CorrespondentTitle,
                IsShopMode = true,
                Items = factorItems,
                Number = invoice.Number,
                RoundAmount = roundingDifference,
                RoundAmountBase = roundSetting.Data.RoundAmountBase
            }, cancellationToken: cancellationToken);
        }

        // TipAmount is handled separately from the tip item above; a null, zero or negative value
        // leaves the stored tip untouched.
        if (request.TipAmount.HasValue && request.TipAmount.Value > 0) {
            await unitOfWork.OrderingRepository.UpdateTipAsync(request.InvoiceSerial, fiscalYear, request.TipAmount.Value);
        }

        // Settle Shop Invoice
        await _mediator.Send(new SettleShopInvoiceCommand {
            Serial = request.InvoiceSerial,
            Details = request.Details,
            SaleSystemCode = (short)SaleSystemType.Melroria,
            FiscalYear = fiscalYear
        }, cancellationToken: cancellationToken);

        // This runs after settlement, so the task it triggers fires for an invoice that is already
        // settled.
        if (request.IsCashDeskAutoPrint) {
            await ExecuteValtelixRobotAsync(request.InvoiceSerial);
        }

        // Reserved orderings are settled but stay open: only non-reserve ones get an end date and
        // have their factor marked certained.
        OrderingDto orderingDto = await unitOfWork.OrderingRepository.GetByInvoiceSerialAsync(request.InvoiceSerial, fiscalYear);
        if (!orderingDto.IsReserve) {
            await unitOfWork.OrderingRepository.UpdateEndDateAsync(request.InvoiceSerial, fiscalYear);
            await unitOfWork.BaseFactorRepository.UpdateCertainedStateAsync(request.InvoiceSerial, fiscalYear, true);
        }

        return new BaseCommandResponse<bool> {
            Message = _translate.GetValue("تسویه صورتحساب با موفقیت انجام شد")
        };
    }

    /// <summary>
    /// Looks up the hall, sale model and stores of the invoice and fires the ShopInvoiceSaved user
    /// tasks as the current user, with one parameter set. The fiscal year here comes from the login
    /// token, not from the request.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(long serial) {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        int issuerUserCode = _tokenHelper.LoginInfo.UserCode;
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        short hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(serial, fiscalYear);
        short saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(serial, fiscalYear);
        IEnumerable<long> stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(serial, fiscalYear);

        // These keys are the names the triggered tasks receive, and Stores holds the invoice's
        // store codes joined with commas.
        Dictionary<string, object?> eventParams = new Dictionary<string, object?> {
            { "Serial", serial },
            { "FiscalYear", _tokenHelper.LoginInfo.CurrentYear.ToShort(-1) },
            { "IsCashDeskAutoPrint", true },
            { "HallCode", hallCode },
            { "SaleModelCode", saleModelCode },
            { "Stores", stores.Join(",") }
        };

        await _mediator.Send(new ExecuteOnEventUserTaskCommand {
            TriggerType = UserTaskTriggerType.ShopInvoiceSaved,
            EventUserCode = issuerUserCode,
            RobotModel = new[] {
                eventParams
            }
        });
    }
}
