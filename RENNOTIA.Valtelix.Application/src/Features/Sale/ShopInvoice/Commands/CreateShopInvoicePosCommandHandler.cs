/*
 * Turns a point-of-sale request into a CreateFactorCommand, sends it through the mediator, then
 * sends a SettleShopInvoiceCommand keyed by the serial the factor command returns. The factor
 * takes its date from the server clock, its currency from the login's base currency at rate 1, and
 * its document type from the request's Type. Request items are copied field by field into factor
 * items. Settlement can only follow factor creation, because it needs that returned serial.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    /// <summary>
    /// Creates a point-of-sale invoice dated now, with store, shopping center and desk taken from
    /// the current cash desk, then records any settlements.
    /// </summary>
    internal sealed class CreateShopInvoicePosCommandHandler : IRequestHandler<CreateShopInvoicePosCommand
        , BaseCommandResponse<long>>
    {
        #region Injection
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;
        public CreateShopInvoicePosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _translate = translate;
            _mediator = mediator;
        }
        #endregion
        /// <summary>
        /// The result carries only the factor's serial and message. The settle command's response
        /// is awaited but never read, so when it returns normally it does not change the Data or
        /// Message handed back.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateShopInvoicePosCommand request,
           CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Store, shopping center and desk code on the factor all come from this cash desk, not
            // from the request.
            PosCashDeskLiteDto currentPosCashDesk = await unitOfWork.PosCashDeskRepository.GetCurrentAsync();
            // GetAllAsync loads every document type, and the filtering by parent and the ordering
            // by Code below happen in memory on that full list.
            var documentTypes = await unitOfWork.DocumentTypeRepository.GetAllAsync();
            // Unlike the shop flow, the fiscal year is the login's current year. It is not matched
            // to the invoice date.
            short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
            // Sale uses the lowest-coded document type under parent 1, and every other type uses
            // parent 10.
            var documentType = request.Type == Application.Enums.Sale.PosInvoiceType.Sale
                ? documentTypes.Result.Where(x => x.ParentCode == (int)Enums.WareHouse.DocumentTypeParent.Sale).OrderBy(x => x.Code).FirstOrDefault()
                : documentTypes.Result.Where(x => x.ParentCode == (int)Enums.WareHouse.DocumentTypeParent.ReturnSale).OrderBy(x => x.Code).FirstOrDefault();
            // Each request item becomes one factor item with the same Index. Nothing is computed
            // here, so quantity, discount, price, toll and tax pass through exactly as the client
            // sent them.
            List<FactorItemParamDto> factorItems = new();
            foreach (var item in request.Items)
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
            // A single timestamp keeps Date and Time consistent with each other.
            DateTime now = DateTime.Now;
            // Unlike the shop handler, this command sets no Number, Summary, RoundAmount,
            // RoundAmountBase, SaleModelCode or ProductDeliveryAddress. It also skips the Meldevik
            // sale-model checks, so any sale model or payment method goes through without being
            // tested here.
            var createCommand = new CreateFactorCommand
            {
                IsShopMode = true,
                Date = now,
                Time = now.GetFullTime(),
                FiscalYear = fiscalYear,
                CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                Correspondent = new CorrespondentDto { Code = request.CorrespondentCode },
                Store = new StoreDto { Code = currentPosCashDesk.StoreCode },
                CurrencyRate = 1,
                DocumentType = documentType,
                ShoppingCenterCode = currentPosCashDesk.ShoppingCenterCode,
                PosCashDeskCode = currentPosCashDesk.Code,
                SaleSystemCode = (long)Enums.Sale.SaleSystemType.POS,
                IsQtyRegistration = false,
                RegistrationType = _translate.GetValue("ثبت با تسویه"),
                Items = factorItems,
                CorrespondentTitle = request.CorrespondentTitle,
                CorrespondentTel = request.CorrespondentTel,
            };
            // CompleteAsync runs on the built command before it is sent. The response's Data
            // becomes the Serial of the settle command below and the Data of this handler's
            // result.
            BaseCommandResponse<long> response = await _mediator.Send(await createCommand.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);
            // A null or empty settlement list skips the settle command, so the factor is kept
            // without settlements. No payment-method check runs in this flow before settling.
            if (request.Settlements != null && request.Settlements.Any())
            {
                await _mediator.Send(new SettleShopInvoiceCommand
                {
                    Serial = response.Data,
                    Details = request.Settlements
                }, cancellationToken);
            }
            return new BaseCommandResponse<long>
            {
                Data = response.Data,
                Message = response.Message
            };
        }
    }
}
