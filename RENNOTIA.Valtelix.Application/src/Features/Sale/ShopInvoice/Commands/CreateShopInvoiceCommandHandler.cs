/*
 * Creates a shop invoice by turning a CreateShopInvoiceCommand into a CreateFactorCommand, sending
 * it through MediatR, and then settling it when settlements are supplied. Handle first looks up
 * the document type from the parent code. For the Meldevik module and shop system with a listed
 * type code, it resolves the user's sale model and, except for pre-invoices, checks the
 * settlements against the payment kinds that model allows. It then picks the fiscal year covering
 * the invoice date, switching the current one if needed, copies the items, and builds the factor
 * command. The serial in the factor response feeds the settlement command.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
using RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    /// <summary>
    /// Validation failures raised in this class are thrown as ApplicationException with a
    /// translated message, not returned as an unsuccessful response.
    /// </summary>
    internal sealed class CreateShopInvoiceCommandHandler : IRequestHandler<CreateShopInvoiceCommand
        , BaseCommandResponse<long>>
    {
        #region Injection
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        /// <summary>
        /// LoginInfo supplies the active module, user code, base currency and current year that
        /// this class reads.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        public CreateShopInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
            _mediator = mediator;
        }
        #endregion

        /// <summary>
        /// Meldevik sale-model checks run only for these document type codes. Any other code skips
        /// sale-model resolution and payment-method checks.
        /// </summary>
        private static readonly HashSet<int> MeldevikSaleModelDocumentTypeCodes = new()
        {
            1,
            2,
            7,
            8,
            17
        };

        public async Task<BaseCommandResponse<long>> Handle(CreateShopInvoiceCommand request,
           CancellationToken cancellationToken)
        {
            // Resolve the sale model for Meldevik flow.
            // SaleModelCode is REQUIRED on request body for Meldevik terminal.
            // If 0 → reject, UNLESS user can access exactly one sale model (then use it).
            // If > 0 → must be in the user's allowed list (to prevent client-side value replacement).
            CodeNameModel documentType = await _unitOfWorkContext.GetUnitOfWork().DocumentTypeRepository
                .GetTopByParentAsync((DocumentTypeParent)request.DocumentTypeParentCode);

            // Stays null unless the Meldevik branch runs, and is then passed as ShoppingCenterCode
            // to the factor command.
            short? shoppingCenterCode = null;
            // All three conditions must hold: the active module, the requested shop system, and a
            // document type code in MeldevikSaleModelDocumentTypeCodes. The -1 passed to ToInt is
            // not one of the listed codes.
            if (_tokenHelper.LoginInfo.ActiveModule == ValtelixModule.Meldevik
                && request.ShopSystemCode == ShopSystemType.Meldevik
                && MeldevikSaleModelDocumentTypeCodes.Contains(documentType.Code.ToInt(-1)))
            {
                // May write the chosen code back into request.SaleModelCode, so this call must run
                // before createCommand is built, because createCommand reads that property.
                SaleModelHeaderDto resolvedSaleModel = await ResolveMeldevikSaleModelAsync(request);
                shoppingCenterCode = resolvedSaleModel.ShoppingCenterCode;

                // Pre-invoices skip the payment-method checks, but any settlements they carry are
                // still sent after creation.
                if (request.DocumentTypeParentCode != SaleDocumentTypeParent.PreInvoice)
                {
                    ValidateMeldevikPaymentMethods(resolvedSaleModel, request.Settlements);
                }
            }

            // Runs before the factor command is built because it may send
            // ChangeCurrentFiscalYearCommand.
            short fiscalYear = await SetFiscalYearAsync(request.Date);

            List<FactorItemParamDto> factorItems = new();
            // The RoundingLimit key value becomes RoundAmountBase, with 0 passed to ToDecimal as
            // its fallback.
            decimal roundingLimit = (await _mediator.Send(new GetKeyValueQuery { Key = "RoundingLimit" }, default)).Data.ToDecimal(0);
            // Maps each shop item one to one into a factor item, keeping its Index and grouping
            // product code, id and property code under Product. Nothing is validated here.
            foreach (ShopInvoiceItemParamDto item in request.Items)
            {
                factorItems.Add(new FactorItemParamDto
                {
                    Index = item.Index,
                    Product = new FactorItemProductParamDto
                    {
                        Code = item.ProductCode,
                        Id = item.ProductId,
                        PropertyCode = item.ProductPropertyCode
                    },
                    UnitCode = item.UnitCode,
                    Qty = item.Qty,
                    Discount = item.Discount,
                    SumPrice = item.SumPrice,
                    Toll = item.Toll,
                    Tax = item.Tax,
                    ProductTrackingDate = item.ProductTrackingDate,
                    ProductTrackingCode = item.ProductTrackingCode,
                    ProductSerialNumber = item.ProductSerialNumber,
                    ProductExpireDate = item.ProductExpireDate,
                    BaseCode = item.BaseCode,
                });
            }

            // IsShopMode and IsQtyRegistration are fixed values. A null currency type falls back
            // to the login's base currency, and a null CurrencyRate becomes 1.
            var createCommand = new CreateFactorCommand
            {
                IsShopMode = true,
                Date = request.Date,
                Time = request.Time,
                FiscalYear = fiscalYear,
                CurrencyType = new CurrencyTypeDto { Code = request.CurrencyTypeCode ?? _tokenHelper.LoginInfo.BaseCurrencyCode },
                Correspondent = new CorrespondentDto { Code = request.CorrespondentCode },
                Store = new StoreDto { Code = request.StoreCode },
                CurrencyRate = request.CurrencyRate ?? 1,
                DocumentType = new DocumentTypeDto { Code = documentType.Code.ToInt(-1) },
                SaleSystemCode = request.ShopSystemCode.ToInt(-1).ToLong(-1),
                IsQtyRegistration = false,
                RegistrationType = _translate.GetValue("ثبت با تسویه"),
                Items = factorItems,
                CorrespondentTitle = request.CorrespondentTitle,
                CorrespondentTel = request.CorrespondentTel,
                Number = request.Number,
                ProductDeliveryAddress = request.ProductDeliveryAddress,
                Summary = request.Summary,
                RoundAmount = request.RoundAmount.ToDecimal(decimal.Zero),
                RoundAmountBase = roundingLimit,
                SaleModelCode = request.SaleModelCode,
                ShoppingCenterCode = shoppingCenterCode,
            };

            // The command goes through CompleteAsync with the current unit of work before it is
            // sent. The response's Data is then used as the new invoice serial.
            BaseCommandResponse<long> response = await _mediator.Send(await createCommand.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);

            // Settlement is a separate MediatR request keyed by the serial returned above. With
            // null or empty settlements the invoice is left unsettled.
            if (request.Settlements != null && request.Settlements.Any())
            {
                await _mediator.Send(new SettleShopInvoiceCommand
                {
                    Serial = response.Data,
                    Details = request.Settlements
                }, cancellationToken);
            }

            // Only Data and Message are copied from the factor response into a new response.
            return new BaseCommandResponse<long>
            {
                Data = response.Data,
                Message = response.Message
            };
        }

        /// <summary>
        /// Returns the sale model the user may use. An empty accessible list throws, and a missing
        /// or non-positive SaleModelCode is filled in only when exactly one model is accessible.
        /// Example: with models 3 and 7 accessible, request code 0 throws, 7 returns model 7, and 9
        /// throws.
        /// </summary>
        private async Task<SaleModelHeaderDto> ResolveMeldevikSaleModelAsync(CreateShopInvoiceCommand request)
        {
            List<SaleModelHeaderDto> accessibleSaleModels = (await _unitOfWorkContext.GetUnitOfWork().SaleModelRepository
                .GetValidSaleModelByUserAsync(_tokenHelper.LoginInfo.UserCode)).ToList();

            if (accessibleSaleModels.Any().Not())
            {
                throw new ApplicationException(_translate.GetValue("شما به هیچ مدل فروش دسترسی ندارید باید در بخش تنظیمات سپس تنظیمات یکپارچه سپس خرید و  فروش و در تب مدل های فروش تنظیمات لازم را انجام دهید"));
            }

            if (request.SaleModelCode == null || request.SaleModelCode <= 0)
            {
                if (accessibleSaleModels.Count == 1)
                {
                    // Mutates the incoming request, so the chosen code reaches
                    // CreateFactorCommand.SaleModelCode.
                    request.SaleModelCode = accessibleSaleModels[0].Code;
                }
                else
                {
                    throw new ApplicationException(_translate.GetValue("مدل فروش را مشخص کنید"));
                }
            }

            SaleModelHeaderDto selectedSaleModel = accessibleSaleModels.FirstOrDefault(x => x.Code == request.SaleModelCode);
            if (selectedSaleModel == null)
            {
                throw new ApplicationException(_translate.GetValue("شما به این مدل فروش دسترسی ندارید"));
            }

            return selectedSaleModel;
        }

        /// <summary>
        /// With no settlements, only CanPayByDebit is checked. Otherwise each settlement is
        /// classified and checked against CanPayByCash or CanPayByPos, and the first disallowed one
        /// throws.
        /// </summary>
        private void ValidateMeldevikPaymentMethods(SaleModelHeaderDto saleModel, IEnumerable<ShopInvoiceSettlementItemParamDto>? settlements)
        {
            if (settlements == null || settlements.Any().Not())
            {
                if (saleModel.CanPayByDebit.Not())
                {
                    throw new ApplicationException(_translate.GetValue("ثبت بدهکار/بستانکار در مدل فروش انتخابی مجاز نیست"));
                }

                return;
            }

            foreach (ShopInvoiceSettlementItemParamDto detail in settlements)
            {
                // A missing or non-positive Type counts as Cash, and a positive PosCode then
                // overrides any type to Pos. Example: Type null with PosCode 4 gives Pos, while
                // Type null with PosCode null gives Cash. Types other than Cash and Pos pass
                // unchecked.
                PosInvoiceSettlementType settlementType = detail.Type is { } type && (int)type > 0
                    ? type
                    : PosInvoiceSettlementType.Cash;
                if ((detail.PosCode ?? 0) > 0)
                {
                    settlementType = PosInvoiceSettlementType.Pos;
                }

                if (settlementType == PosInvoiceSettlementType.Cash && saleModel.CanPayByCash.Not())
                {
                    throw new ApplicationException(_translate.GetValue("ثبت نقدی در مدل فروش انتخابی مجاز نیست"));
                }

                if (settlementType == PosInvoiceSettlementType.Pos && saleModel.CanPayByPos.Not())
                {
                    throw new ApplicationException(_translate.GetValue("پرداخت با کارت‌خوان در مدل فروش انتخابی مجاز نیست"));
                }
            }
        }

        /// <summary>
        /// Picks the active fiscal year whose FromDate to ToDate range contains the invoice date,
        /// both ends inclusive. Because the list is sorted by Code descending, the highest code
        /// wins when ranges overlap. Example: login year 5 and an invoice in year 6's range sends
        /// the change command for 6 and returns 6.
        /// </summary>
        private async Task<short> SetFiscalYearAsync(DateTime invoiceDate)
        {
            // If the login year does not convert, the -1 fallback will differ from the found code,
            // so the change command is sent.
            short currentFiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
            var fiscalYears = (await _mediator.Send(new GetAllFiscalYearQuery { Filter = "WHERE IsActive = 1", Sort = "Code DESC" })).Data.Result;
            if (fiscalYears.Any().Not())
            {
                throw new ApplicationException(_translate.GetValue("هیچ سال مالی ای تعریف نشده"));
            }
            short? fiscalYear = fiscalYears.FirstOrDefault(x => x.FromDate <= invoiceDate
                && x.ToDate >= invoiceDate)?.Code;
            if (fiscalYear == null)
            {
                throw new ApplicationException(_translate.GetValue("سال مالی متناسب با تاریخ فاکتور تعریف نشده"));
            }
            if (currentFiscalYear != fiscalYear)
            {
                await _mediator.Send(new ChangeCurrentFiscalYearCommand { Code = fiscalYear.Value });
            }
            return fiscalYear.Value;
        }
    }
}
