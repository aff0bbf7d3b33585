/*
 * Turns outgoing store document items into production orders, one per group of items sharing a
 * day, product, property, unit, store and product name. Three key-value settings (two document
 * type codes and a default customer code) are read once before the loop. For each group, an order
 * is inserted, then a consumption factor is built from the materials that
 * CalculateOrderSupplyQuery works out for the group's formulas. A production factor for the
 * group's total quantity follows. Both factors are linked to the order, and every source item is
 * then pointed at the production factor's item code. The response carries only a message; Data
 * keeps its default of false.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.BaseFactor;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Production.Formula;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Item;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
internal sealed class CreateOrderByStoreCommandHandler : IRequestHandler<CreateOrderByStoreCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateOrderByStoreCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        IMediator mediator,
        ITokenHelper tokenHelper,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateOrderByStoreCommand request,CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var documentItems = await unitOfWork.FormulaRepository.GetAllOutDocumentItemAsync(fiscalYear,
            itemCodes: request.Items.Select(x => x.DocumentItemCode));

        // The items are fetched by the request's codes, so each one should match a request entry;
        // if a code appears twice in the request, the first entry's formula serial wins, and an
        // item with no match makes First throw.
        foreach (var item in documentItems.Result)
        {
            item.FormulaSerial = request.Items.First(x => x.DocumentItemCode == item.DocumentItemCode).FormulaSerial;
        }

        var supplyDocumentTypeResponse =await _mediator.Send(new GetKeyValueQuery { Key= "CodeSanadMoadelMasraf" }, cancellationToken);
        var supplyDocumentType = supplyDocumentTypeResponse.Data.ToInt();

        var materialDocumentTypeResponse =await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelTolid" });
        var productionDocumentType = materialDocumentTypeResponse.Data.ToInt();

        var defaultCustomerCodeResponse =await _mediator.Send(new GetKeyValueQuery { Key = "DefaultCustomer" }, cancellationToken);
        var defaultCustomerCode = defaultCustomerCodeResponse.Data.ToLong();

        // Using DocumentDate.Date drops the time of day, so items from different hours of the same
        // day fall into one group and become one order.
        var groups = documentItems.Result.GroupBy(x => new { DocumentDate = x.DocumentDate.Date, x.ProductCode, x.ProductPropertyCode, x.UnitCode, x.StoreCode, x.ProductName});
        foreach (var product in groups)
        {
            // The smallest time string is taken by string comparison, which is only chronological
            // for zero-padded "HH:mm:ss" values. The code expects three colon-separated parts;
            // fewer throw IndexOutOfRangeException. For example, "08:15:30" on a given date gives
            // that date at 08:15:30.
            var firstTime = product.Min(x => x.DocumentTime).Split(":");
            var documentDateTime = product.Key.DocumentDate
                                    .AddHours(firstTime[0].ToInt())
                                    .AddMinutes(firstTime[1].ToInt())
                                    .AddSeconds(firstTime[2].ToInt());

            // The group's total quantity, used both as the order quantity and as the quantity of
            // the production factor's single line.
            var qty = product.Sum(x => x.Qty);
            var orderNumber = 0L;
            var orderTrackingCode = string.Format(_translate.GetValue("کارت تولید {0}"), product.Key.ProductName);
            var orderProductCode = product.Key.ProductCode;
            var orderProductPropertyCode = product.Key.ProductPropertyCode;
            var orderQty = qty;
            var orderUnitCode = product.Key.UnitCode;
            var orderTrackingDate = (DateTime?)null;
            var orderRegDate = (DateTime?)product.Key.DocumentDate;
            var orderFiscalYear = fiscalYear;
            var orderRequestSerial = (long?)null;
            var orderAccDocumentNumber = (long?)null;
            var orderStoreCode = (long?)product.Key.StoreCode;
            // A new order starts with number 0 and no tracking date, request serial or accounting
            // document number; its registration date is the group's day and its store is the
            // group's store.
            var entity = new Domain.Entities.Production.OrderAggregate.Order(orderNumber, orderTrackingCode, orderProductCode, orderProductPropertyCode, orderQty, orderUnitCode, null, null, orderTrackingDate, orderRegDate, orderFiscalYear, orderRequestSerial, orderAccDocumentNumber, orderStoreCode);
            // The order is inserted before any factor is created, because entity.Serial is read
            // later to link both factors to it.
            await unitOfWork.OrderRepository.InsertAsync(entity);

            #region Front

            // These settings checks run inside the loop, after the order insert, so a bad setting
            // throws only once the first group's order has already been inserted.
            if (supplyDocumentType <= 0)
                throw new ApplicationException(_translate.GetValue("نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            if (await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(supplyDocumentType).Not())
                throw new ApplicationException(_translate.GetValue("نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            // Only the first item's formula serial is checked. The grouping below reads
            // group.Key.Value, so a null serial on any other item of the group throws
            // InvalidOperationException there.
            var frontFormulaSerial = product.First().FormulaSerial;
            if (frontFormulaSerial == null)
                throw new ApplicationException(string.Format(_translate.GetValue("برای کالای {0} فرمول معتبر پیدا نشد. امکان ایجاد کارت تولید وجود ندارد"), product.First().ProductName));

            var calculateOrderSupplyParamList = new List<CalculateOrderSupplyParamDto>();
            var list = product.ToList();
            // Each distinct formula gets one entry with its summed quantity. For example, items of
            // 5 and 3 on formula 7 and 2 on formula 9 give {7: 8} and {9: 2}.
            foreach (var group in list.GroupBy(x => x.FormulaSerial))
            {
                calculateOrderSupplyParamList.Add(new CalculateOrderSupplyParamDto
                {
                    FormulaSerial = group.Key.Value,
                    ProductQty = group.Sum(x => x.Qty)
                });
            }

            var calculatedFormulasResponse = await _mediator.Send(new CalculateOrderSupplyQuery
            {
                Formulas = calculateOrderSupplyParamList
            }, cancellationToken);

            var items = new List<FactorItemParamDto>();
            var calculatedFormulas = calculatedFormulasResponse.Data;
            // Each calculated material line becomes one factor line, keeping the store code that
            // the calculation returned for it.
            foreach (var frontItem in calculatedFormulas)
            {
                items.Add(new FactorItemParamDto
                {
                    Product = new FactorItemProductParamDto
                    {
                        Code = frontItem.ProductCode,
                        PropertyCode = frontItem.ProductPropertyCode
                    },
                    UnitCode = frontItem.UnitCode,
                    Qty = frontItem.Qty,
                    StoreCode = frontItem.StoreCode
                });
            }

            // The consumption factor sets no store at header level; each line carries its own
            // store. Its time is 4 seconds before the group's earliest item and the production
            // factor's is 2 seconds before. For 08:15:30 that gives 08:15:26 and 08:15:28, so
            // consumption sorts before production and both sort before the source items.
            var supplyDoc = await _mediator.Send(new CreateFactorCommand
            {
                DocumentType = new DocumentTypeDto
                {
                    Code = supplyDocumentType
                },
                Correspondent = new CorrespondentDto
                {
                    Code = defaultCustomerCode
                },
                FiscalYear = fiscalYear,
                Date = product.Key.DocumentDate,
                Time = documentDateTime.AddSeconds(-4).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                Items = items,
                IsQtyRegistration = true
            }, cancellationToken);

            // The last argument tells the links apart: 1 for the consumption factor here, 0 for
            // the production factor below.
            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, supplyDoc.Data, fiscalYear, 1);

            #endregion

            #region End

            if (productionDocumentType <= 0)
                throw new ApplicationException(_translate.GetValue("نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            if (await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(productionDocumentType).Not())
                throw new ApplicationException(_translate.GetValue("نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            // Unlike the consumption factor, this one names the group's store in its header and
            // has a single line for the produced product.
            var productionDocumentResponse = await _mediator.Send(new CreateFactorCommand
            {
                DocumentType = new DocumentTypeDto
                {
                    Code = productionDocumentType
                },
                Correspondent = new CorrespondentDto
                {
                    Code = defaultCustomerCode
                },
                Store = new StoreDto
                {
                    Code = product.Key.StoreCode
                },
                FiscalYear = fiscalYear,
                Date = product.Key.DocumentDate,
                Time = documentDateTime.AddSeconds(-2).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new CurrencyTypeDto { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                Items =
                [
                    new FactorItemParamDto
                    {
                        Product = new FactorItemProductParamDto
                        {
                            Code = product.Key.ProductCode,
                            PropertyCode = product.Key.ProductPropertyCode
                        },
                        UnitCode = product.Key.UnitCode,
                        Qty = qty
                    }
                ],
                IsQtyRegistration = true
            }, cancellationToken);

            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, productionDocumentResponse.Data, fiscalYear, 0);
            // The production factor was created with one line, so the first returned item code is
            // the one the source items are tied to; an empty result makes First throw.
            var itemCodeIn = await unitOfWork.BaseFactorRepository.GetItemCodesAsync(productionDocumentResponse.Data, fiscalYear);
            var itemCodes = product.Select(x => x.DocumentItemCode);
            foreach (var itemCode in itemCodes)
            {
                await unitOfWork.BaseFactorRepository.UpdateItemInCodeAsync(itemCode, itemCodeIn.First());
            }

            #endregion
        }
        // Reached only when every group passed; any throw above ends the whole request.
        return new BaseCommandResponse<bool>
        {
            Message = _translate.GetValue("کارت تولید با موفقیت ایجاد شد")
        };
    }
}
