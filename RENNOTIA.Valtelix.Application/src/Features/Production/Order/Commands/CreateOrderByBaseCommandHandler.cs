/*
 * Creates a production order from a stored forecast, then optionally issues the warehouse
 * documents and cost lines that go with it. The handler reads the forecast and inserts the order.
 * It can then send a supplies document and a wastes document, each copied from the forecast's
 * document with quantities scaled to the requested amount. It can also add scaled cost rows and
 * send a production document for the finished product. Each document it creates is linked back to
 * the order's serial, and every step's message is collected into the response.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Production;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocumentItem.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    /// <summary>
    /// Handles CreateOrderByBaseCommand and returns the new order's serial plus an HTML-joined list
    /// of step messages.
    /// </summary>
    internal sealed class CreateOrderByBaseCommandHandler : IRequestHandler<CreateOrderByBaseCommand, BaseCommandResponse<long>>
    {
        /// <summary>
        /// Source of the unit of work whose repositories do every insert and read in Handle.
        /// </summary>
        private IUnitOfWorkContext _unitOfWorkContext;
        /// <summary>
        /// Supplies the logged-in user's fiscal year, base currency code and base currency decimal
        /// count.
        /// </summary>
        private ITokenHelper _tokenHelper;
        /// <summary>
        /// Sends the key-value, document-item and factor-creation requests that this handler
        /// depends on.
        /// </summary>
        private IMediator _mediator;
        private ITranslate _translate;

        public CreateOrderByBaseCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _mediator = mediator;
            _translate = translate;
        }

        /// <summary>
        /// Runs the steps in a fixed order: forecast read, order insert, then the supplies, wastes,
        /// cost and production branches, each gated by its request flag, and finally the log entry.
        /// The order must exist first because every later link and cost row uses its serial.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateOrderByBaseCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Product, unit, store, request, correspondent, formula and quantity all come from
            // this forecast rather than from the request.
            var forecast = await unitOfWork.ForecastRepository.GetAsync(request.ForecastCode);

            // Taken once so that the three documents below get times 1, 2 and 3 seconds after it,
            // in the order supplies, wastes, production.
            var regDate = DateTime.Now;
            var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            var infoList = new List<string>();

            // A missing request number is stored as 0; the customer is always left empty for
            // orders made this way.
            var order = new Domain.Entities.Production.OrderAggregate.Order(
                number: request.Number ?? 0,
                name: request.Name,
                productCode: forecast.ProductCode,
                productPropertyCode: forecast.ProductPropertyCode,
                qty: request.Qty,
                unitCode: forecast.UnitCode,
                summary: request.Summary,
                trackingCode: request.TrackingCode,
                trackingDate: request.TrackingDate,
                regDate: request.RegDate,
                fiscalYear: fiscalYear,
                forecastCode: request.ForecastCode,
                requestCode: forecast.RequestCode,
                storeCode: forecast.StoreCode,
                customerCode: null);

            await unitOfWork.OrderRepository.InsertAsync(order);

            // Info messages accumulate in step order and are joined into the response message at
            // the end.
            infoList.Add(_translate.GetValue("کارت تولید با موفقیت ایجاد شد"));

            // Skipped when the flag is off or the forecast has no supplies document to copy.
            if (request.CreateSuppliesDocument && forecast.SuppliesDocumentSerial is not null)
            {
                // The document type code for the new supplies document is read from a stored key
                // and converted to an int.
                var suppliesDocumentCode = (await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelMasraf" })).Data.ToInt();

                // Fetches the lines of the forecast's supplies document in the current fiscal
                // year; they become the template for the new document.
                var documentItemResult = await _mediator.Send(
                   new GetAllWareHouseDocumentItemQuery
                   {
                       Serials = [forecast.SuppliesDocumentSerial.Value],
                       FiscalYear = fiscalYear,
                       PageNo = -1
                   }
               );

                var documentItems = documentItemResult.Data.Result;

                // Formula supply lines are used only to fill a store for template lines that have
                // none.
                var formula = await unitOfWork.FormulaRepository.GetAllSupplyAsync(forecast.FormulaSerial);

                var items = new List<Application.DTOs.Base.Factor.FactorItemParamDto>();

                foreach (var item in documentItems)
                {
                    items.Add(new Application.DTOs.Base.Factor.FactorItemParamDto
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode
                        },
                        UnitCode = item.UnitCode,
                        Qty = Math.Round(request.Qty * item.Qty / forecast.Qty, item.UnitDecimalCount),
                        ProductTrackingCode = request.TrackingCode,
                        ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                        StoreCode = item.StoreCode > 0 ? item.StoreCode : formula.Result
                                .FirstOrDefault(x => x.ProductCode == item.ProductCode && x.ProductPropertyCode.GetValueOrDefault() == item.ProductPropertyCode.GetValueOrDefault())?.StoreCode
                    });
                }

                // Collects the distinct positive store codes across all lines; codes that are
                // missing or not positive drop out through the > 0 filter.
                var stores = items.Select(x => x.StoreCode.ToLong(-1)).Where(x => x > 0).Distinct().ToList();

                // The factor command is completed against a unit of work before being sent. Its
                // header store is set only when every line shares exactly one store; otherwise it
                // is null.
                var suppliesDocumentResult = await _mediator.Send(await new CreateFactorCommand
                {
                    DocumentType = new DocumentTypeDto
                    {
                        Code = suppliesDocumentCode,
                    },
                    Correspondent = new CorrespondentDto
                    {
                        Code = forecast.CorrespondentCode,
                    },
                    Store = stores.Count == 1 ? new StoreDto { Code = stores[0] } : null,
                    FiscalYear = fiscalYear,
                    Date = request.RegDate,
                    Time = regDate.AddSeconds(1).GetFullTime(),
                    CurrencyRate = 1,
                    SaleSystemCode = (long)SaleSystemType.Trade,
                    CurrencyType = new CurrencyTypeDto
                    {
                        Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                    },
                    Items = items,
                    IsQtyRegistration = true
                }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()));

                infoList.Add(suppliesDocumentResult.Message);

                // Ties the created document to the order as a supplies document, so later lookups
                // can find it by order serial and type.
                await unitOfWork.OrderRepository.InsertDocumentLinkAsync(order.Serial, suppliesDocumentResult.Data, fiscalYear, (byte)ProductionDocumentType.Supplies);
            }

            // Same flow as the supplies branch, using the forecast's wastes document, the
            // formula's waste lines and a different document-type key.
            if (request.CreateWastesDocument && forecast.WastesDocumentSerial is not null)
            {
                var wasteDocumentCode = (await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelZaieat" })).Data.ToInt();

                var documentItemResult = await _mediator.Send(
                   new GetAllWareHouseDocumentItemQuery
                   {
                       Serials = [forecast.WastesDocumentSerial.Value],
                       FiscalYear = fiscalYear,
                       PageNo = -1
                   }
               );

                var documentItems = documentItemResult.Data.Result;

                var formula = await unitOfWork.FormulaRepository.GetAllWasteAsync(forecast.FormulaSerial);

                var items = new List<Application.DTOs.Base.Factor.FactorItemParamDto>();

                foreach (var item in documentItems)
                {
                    items.Add(new Application.DTOs.Base.Factor.FactorItemParamDto
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode
                        },
                        UnitCode = item.UnitCode,
                        Qty = Math.Round(request.Qty * item.Qty / forecast.Qty, item.UnitDecimalCount),
                        ProductTrackingCode = request.TrackingCode,
                        ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                        StoreCode = item.StoreCode > 0 ? item.StoreCode : formula.Result
                                .FirstOrDefault(x => x.ProductCode == item.ProductCode && x.ProductPropertyCode.GetValueOrDefault() == item.ProductPropertyCode.GetValueOrDefault())?.StoreCode
                    });
                }

                // As in the supplies branch, the header store is filled only when all lines
                // resolve to one positive store.
                var stores = items.Select(x => x.StoreCode.ToLong(-1)).Where(x => x > 0).Distinct().ToList();

                var wasteDocumentResult = await _mediator.Send(await new CreateFactorCommand
                {
                    DocumentType = new DocumentTypeDto
                    {
                        Code = wasteDocumentCode,
                    },
                    Correspondent = new CorrespondentDto
                    {
                        Code = forecast.CorrespondentCode,
                    },
                    Store = stores.Count == 1 ? new StoreDto { Code = stores[0] } : null,
                    FiscalYear = fiscalYear,
                    Date = request.RegDate,
                    Time = regDate.AddSeconds(2).GetFullTime(),
                    CurrencyRate = 1,
                    SaleSystemCode = (long)SaleSystemType.Trade,
                    CurrencyType = new CurrencyTypeDto
                    {
                        Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                    },
                    Items = items,
                    IsQtyRegistration = true
                }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()));

                infoList.Add(wasteDocumentResult.Message);

                // Links the wastes document to the order under the wastes document type.
                await unitOfWork.OrderRepository.InsertDocumentLinkAsync(order.Serial, wasteDocumentResult.Data, fiscalYear, (byte)ProductionDocumentType.Wastes);
            }

            // Copies every forecast cost onto the order, scaled like the document lines, without
            // creating a warehouse document.
            if (request.CreateCostDocument)
            {
                var costs = (await unitOfWork.ForecastRepository.GetAllCostAsync(forecast.Code, null, null, -1)).Result;
                // Cost amounts are rounded to the base currency's decimal places instead of a
                // unit's.
                var roundDecimal = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

                foreach (var cost in costs)
                {
                    var orderCost = new OrderCost(
                        orderSerial: order.Serial,
                        costTypeCode: cost.CostTypeCode,
                        amount: Math.Round(request.Qty * cost.Amount / forecast.Qty, roundDecimal),
                        summary: cost.Summary,
                        code: null);

                    await unitOfWork.OrderRepository.InsertCostAsync(orderCost);
                }
            }

            // Creates a single-line receipt of the finished product into the forecast's store.
            // This branch does not depend on any forecast document serial.
            if (request.CreateProductionDocument)
            {
                // The production document type code is looked up by its own key, separately from
                // the supplies and wastes codes.
                var productionDocumentCode = (await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelTolid" })).Data.ToInt();

                var productionDocumentResult = await _mediator.Send(await new CreateFactorCommand
                {
                    DocumentType = new DocumentTypeDto
                    {
                        Code = productionDocumentCode,
                    },
                    Correspondent = new CorrespondentDto
                    {
                        Code = forecast.CorrespondentCode,
                    },
                    Store = new StoreDto
                    {
                        Code = forecast.StoreCode
                    },
                    FiscalYear = fiscalYear,
                    Date = request.RegDate,
                    Time = regDate.AddSeconds(3).GetFullTime(),
                    CurrencyRate = 1,
                    SaleSystemCode = (long)SaleSystemType.Trade,
                    CurrencyType = new CurrencyTypeDto
                    {
                        Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                    },
                    Items =
                    [
                        new Application.DTOs.Base.Factor.FactorItemParamDto
                        {
                            // The line carries the full requested quantity, unscaled, with the
                            // forecast's product, property and unit.
                            Product = new()
                            {
                                Code = forecast.ProductCode,
                                PropertyCode = forecast.ProductPropertyCode
                            },
                            UnitCode = forecast.UnitCode,
                            Qty = request.Qty,
                            ProductTrackingCode = request.TrackingCode,
                            ProductTrackingDate = request.TrackingDate?.GetSystemDate()
                        }
                    ],
                    IsQtyRegistration = true
                }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()));

                infoList.Add(productionDocumentResult.Message);

                // Links the production document to the order under the production document type.
                await unitOfWork.OrderRepository.InsertDocumentLinkAsync(order.Serial, productionDocumentResult.Data, fiscalYear, (byte)ProductionDocumentType.Production);
            }

            // Writes the insert log entry against the order serial, after all optional documents
            // and costs have been handled.
            await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد کارت تولید بر مبنای درخواست"), "Ins", order.Serial.ToString());

            // The caller receives the order serial and every step message separated by "<br >".
            return new BaseCommandResponse<long>
            {
                Data = order.Serial,
                Message = infoList.Join("<br >")
            };
        }
    }
}
