/*
 * Turns a set of chosen outgoing document items into production orders, one per group of items
 * that share date, product, property, unit, store and product name. For each group it inserts an
 * order and, from the group's formulas, asks the mediator for supplies, wastes and costs.
 * Non-empty supply and waste lists become documents of configured types, a production document is
 * always created for the summed quantity, and each document is linked back to the order. Document
 * type codes and the default customer are read from key-value settings once, before the loop.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Production;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Each group of document items is processed in turn; an exception partway stops the loop after
/// earlier groups' inserts have already been issued.
/// </summary>
internal sealed class CreateOrderByStoreCommandHandler : IRequestHandler<CreateOrderByStoreCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateOrderByStoreCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(CreateOrderByStoreCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The fiscal year comes from the login token and scopes the item lookup, the new orders,
        // the documents and their links.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        // Loads outgoing document items for this fiscal year, narrowed only by the item codes sent
        // in the request; the four null arguments leave the other filters unset.
        var documentItems = await unitOfWork.FormulaRepository.GetAllOutDocumentItemAsync(fiscalYear, null, null, null, null, request.Items.Select(x => x.DocumentItemCode));

        foreach (var item in documentItems.Result)
        {
            // Copies each request's formula serial onto the matching loaded item; First throws if
            // a loaded code is absent from the request, and with duplicate codes the first request
            // entry wins.
            item.FormulaSerial = request.Items.First(x => x.DocumentItemCode == item.DocumentItemCode).FormulaSerial;
        }

        var supplyDocumentTypeKey = await _mediator.Send(new GetKeyValueQuery() { Key = "CodeSanadMoadelMasraf" }, cancellationToken);
        // The -1 passed to ToInt is the fallback; the later "<= 0" checks turn an unset setting
        // into an error only when that document type is actually needed.
        var supplyDocumentType = supplyDocumentTypeKey.Data.ToInt(-1);

        var wasteDocumentTypeKey = await _mediator.Send(new GetKeyValueQuery() { Key = "CodeSanadMoadelZaieat" }, default);
        var wasteDocumentType = wasteDocumentTypeKey.Data.ToInt(-1);

        var productionDocumentTypeKey = await _mediator.Send(new GetKeyValueQuery() { Key = "CodeSanadMoadelTolid" }, default);
        var productionDocumentType = productionDocumentTypeKey.Data.ToInt(-1);

        var defaultCustomerKey = await _mediator.Send(new GetKeyValueQuery() { Key = "DefaultCustomer" }, cancellationToken);
        // Every document created below uses this customer code as its correspondent.
        var defaultCustomerCode = defaultCustomerKey.Data.ToLong(-1L);

        // DocumentDate.Date drops the time, so items from one day with the same product, property,
        // unit, store and name merge into a single order.
        var items = documentItems.Result.GroupBy(x => new { DocumentDate = x.DocumentDate.Date, x.ProductCode, x.ProductPropertyCode, x.UnitCode, x.StoreCode, x.ProductName });

        foreach (var product in items)
        {
            // Takes the earliest time in the group as text and splits it on colons; it must have
            // three parts or the indexing below fails.
            var time = product.Min(x => x.DocumentTime).Split(":");
            // Rebuilds a full timestamp, e.g. day D with "09:05:30" gives D 09:05:30; supply and
            // waste documents are then stamped 09:05:26 and the production document 09:05:28, both
            // before the earliest source item.
            var documentDateTime = product.Key.DocumentDate.AddHours(time[0].ToInt(-1)).AddMinutes(time[1].ToInt(-1)).AddSeconds(time[2].ToInt(-1));
            // This summed quantity is both the order quantity and the quantity of the single
            // production document item.
            var qty = product.Sum(x => x.Qty);

            // Number 0 and the name built from the translated template and product name; the date
            // is the group's day without its time.
            var entity = new Domain.Entities.Production.OrderAggregate.Order
                (
                    0,
                    string.Format(_translate.GetValue("کارت تولید {0}"), product.Key.ProductName),
                    product.Key.ProductCode,
                    product.Key.ProductPropertyCode,
                    qty,
                    product.Key.UnitCode,
                    null,
                    null,
                    null,
                    product.Key.DocumentDate,
                    fiscalYear,
                    null,
                    null,
                    product.Key.StoreCode,
                    null
                );

            // The order is inserted before the formula check, so later links and costs can refer
            // to entity.Serial.
            await unitOfWork.OrderRepository.InsertAsync(entity);

            // Only the group's first item is tested for a formula serial.
            if (product.First().FormulaSerial is null)
                throw new ApplicationException(string.Format(_translate.GetValue("برای کالای {0} فرمول معتبر پیدا نشد. امکان ایجاد کارت تولید وجود ندارد"), product.First().ProductName));

            var formulaList = new List<CalculateOrderSupplyParamDto>();
            // Sums quantity per formula serial, e.g. items 3 and 2 on formula 7 and 4 on formula 9
            // give {7: 5, 9: 4}; the same list drives the supply, waste and cost queries.
            foreach (var formula in product.ToList().GroupBy(x => x.FormulaSerial))
            {
                formulaList.Add(new CalculateOrderSupplyParamDto()
                {
                    FormulaSerial = formula.Key.Value,
                    ProductQty = formula.Sum(x => x.Qty)
                });
            }

            var data = await _mediator.Send(new CalculateOrderSupplyQuery()
            {
                Formulas = formulaList
            }, cancellationToken);

            var supplies = data.Data;
            // Without calculated supplies no supply document is made and the supply document type
            // is never checked.
            if (supplies is not null && supplies.Count() > 0)
            {
                if (supplyDocumentType <= 0)
                    throw new ApplicationException(_translate.GetValue("نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

                // The setting must be positive and also name an existing document type; both
                // failures raise the same message.
                if ((await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(supplyDocumentType)).Not())
                    throw new ApplicationException(_translate.GetValue("نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

                var supplyItems = new List<FactorItemParamDto>();
                foreach (var item in supplies)
                {
                    supplyItems.Add(new FactorItemParamDto()
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode
                        },
                        UnitCode = item.UnitCode,
                        Qty = item.Qty,
                        StoreCode = item.StoreCode
                    });
                }

                // The command is completed against a freshly fetched unit of work before being
                // sent; currency rate 1 with the login's base currency, and IsQtyRegistration set.
                var response = await _mediator.Send(await new CreateFactorCommand()
                {
                    DocumentType = new()
                    {
                        Code = supplyDocumentType
                    },
                    Correspondent = new()
                    {
                        Code = defaultCustomerCode
                    },
                    FiscalYear = fiscalYear,
                    Date = product.Key.DocumentDate,
                    Time = documentDateTime.AddSeconds(-4).GetFullTime(),
                    CurrencyRate = 1,
                    SaleSystemCode = (long)SaleSystemType.Trade,
                    CurrencyType = new()
                    {
                        Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                    },
                    Items = supplyItems,
                    IsQtyRegistration = true
                }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);

                // The returned document identifier is linked to the order under the Supplies kind.
                await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, response.Data, fiscalYear, (byte)ProductionDocumentType.Supplies);
            }

            var dataWaste = await _mediator.Send(new CalculateOrderWasteQuery()
            {
                Formulas = formulaList
            }, cancellationToken);

            var wastes = dataWaste.Data;
            // Mirrors the supply branch using the waste settings and the Wastes link kind.
            if (wastes is not null && wastes.Count() > 0)
            {
                if (wasteDocumentType <= 0)
                    throw new ApplicationException(_translate.GetValue("نوع سند معادل ضایعات مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

                if ((await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(wasteDocumentType)).Not())
                    throw new ApplicationException(_translate.GetValue("نوع سند معادل ضایعات مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

                var wasteItems = new List<FactorItemParamDto>();
                foreach (var item in wastes)
                {
                    wasteItems.Add(new FactorItemParamDto()
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode
                        },
                        UnitCode = item.UnitCode,
                        Qty = item.Qty,
                        StoreCode = item.StoreCode
                    });
                }

                var response = await _mediator.Send(await new CreateFactorCommand()
                {
                    DocumentType = new()
                    {
                        Code = wasteDocumentType
                    },
                    Correspondent = new()
                    {
                        Code = defaultCustomerCode
                    },
                    FiscalYear = fiscalYear,
                    Date = product.Key.DocumentDate,
                    Time = documentDateTime.AddSeconds(-4).GetFullTime(),
                    CurrencyRate = 1,
                    SaleSystemCode = (long)SaleSystemType.Trade,
                    CurrencyType = new()
                    {
                        Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                    },
                    Items = wasteItems,
                    IsQtyRegistration = true
                }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);

                await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, response.Data, fiscalYear, (byte)ProductionDocumentType.Wastes);
            }

            // Unlike supplies and wastes, the production document type is required for every
            // group.
            if (productionDocumentType <= 0)
                throw new ApplicationException(_translate.GetValue("نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            if ((await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(productionDocumentType)).Not())
                throw new ApplicationException(_translate.GetValue("نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            // Only this document sets Store, taken from the group key, and it carries one item for
            // the group's product and total quantity.
            var productionDocumentResponse = await _mediator.Send(await new CreateFactorCommand()
            {
                DocumentType = new()
                {
                    Code = productionDocumentType
                },
                Correspondent = new()
                {
                    Code = defaultCustomerCode
                },
                Store = new()
                {
                    Code = product.Key.StoreCode
                },
                FiscalYear = fiscalYear,
                Date = product.Key.DocumentDate,
                Time = documentDateTime.AddSeconds(-2).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = (long)SaleSystemType.Trade,
                CurrencyType = new()
                {
                    Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                },
                Items = new List<FactorItemParamDto>()
                {
                    new FactorItemParamDto()
                    {
                        Product = new()
                        {
                            Code = product.Key.ProductCode,
                            PropertyCode = product.Key.ProductPropertyCode
                        },
                        UnitCode = product.Key.UnitCode,
                        Qty = qty,
                    }
                },
                IsQtyRegistration = true
            }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);

            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, productionDocumentResponse.Data, fiscalYear, (byte)ProductionDocumentType.Production);

            // Reads the item codes of the new production document; First below throws if none come
            // back.
            var itemCodeIn = await unitOfWork.BaseFactorRepository.GetItemCodesAsync(productionDocumentResponse.Data, fiscalYear);

            foreach (var documentItemCode in product.Select(x => x.DocumentItemCode))
            {
                // Each source document item in the group is pointed at the production document's
                // first item code.
                await unitOfWork.BaseFactorRepository.UpdateItemInCodeAsync(documentItemCode, itemCodeIn.First());
            }

            var costsResponse = await _mediator.Send(new CalculateOrderCostQuery()
            {
                Formulas = formulaList
            }, cancellationToken);
            var costs = costsResponse.Data;
            // One cost row per calculated cost type, tied to the order serial.
            foreach (var cost in costs)
            {
                var baseDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
                // Amounts are rounded to the base currency's decimal count, e.g. 12.3456 with 2
                // decimals becomes 12.35.
                var costEntity = new OrderCost(entity.Serial, cost.CostTypeCode, Math.Round(cost.Amount, baseDecimalCount), null, null);

                await unitOfWork.OrderRepository.InsertCostAsync(costEntity);
            }
        }

        // Only a message is set; Data keeps its default.
        return new BaseCommandResponse<bool>
        {
            Message = _translate.GetValue("کارت تولید با موفقیت ایجاد شد")
        };
    }
}
