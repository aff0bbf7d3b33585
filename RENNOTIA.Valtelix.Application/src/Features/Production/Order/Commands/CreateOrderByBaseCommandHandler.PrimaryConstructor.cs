/*
 * Creates a production order from a stored forecast and then, depending on request flags, the
 * warehouse documents and cost rows derived from that forecast. The order is inserted first so
 * that its Serial can key the document links, the cost rows and the closing log entry. Supply and
 * waste documents copy the items of the forecast's linked warehouse documents, scaled by the ratio
 * of the requested quantity to the forecast quantity, and are created by sending
 * CreateFactorCommand through MediatR. The production document books the finished product itself.
 * Each step adds a message, and the messages are returned joined with HTML breaks together with
 * the new order serial.
 */
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocumentItem;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocumentItem.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using RENNOTIA.Shared.Common.Extensions;
using Utils;
using System.Collections.Generic;


namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Resolved by MediatR for CreateOrderByBaseCommand; the injected services are kept in fields and
/// used only inside Handle.
/// </summary>
internal sealed class CreateOrderByBaseCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator, ITranslate translate) : IRequestHandler<CreateOrderByBaseCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderByBaseCommand request, CancellationToken cancellationToken)
    {
        // Every repository call below goes through this one unit of work, so the order, its links,
        // its costs and its log entry all share it.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The forecast supplies the product, unit, store, request and correspondent codes, while
        // the request adds only the number, name, quantity, tracking values and dates.
        var forecast = await unitOfWork.ForecastRepository.GetAsync(request.ForecastCode);
        // Captured once so the three generated documents get times one, two and three seconds
        // after the same base, which keeps them distinct and in creation order.
        var now = DateTime.Now;
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        var messages = new List<string>();

        #region create order

        // A null request number is passed as 0, and sampleSerial is always null on this path.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate.Order(number: request.Number ?? 0
            , name: request.Name
            , productCode: forecast.ProductCode
            , productPropertyCode: forecast.ProductPropertyCode
            , qty: request.Qty
            , unitCode: forecast.UnitCode
            , summary: request.Summary
            , trackingCode: request.TrackingCode
            , trackingDate: request.TrackingDate
            , regDate: request.RegDate
            , fiscalYear: fiscalYear
            , forecastCode: request.ForecastCode
            , requestCode: forecast.RequestCode
            , storeCode: forecast.StoreCode,
            sampleSerial: null);

        // Inserted before any document so that entity.Serial is available for the links, costs and
        // log below.
        await unitOfWork.OrderRepository.InsertAsync(entity);

        messages.Add(_translate.GetValue("کارت تولید با موفقیت ایجاد شد"));

        #endregion

        #region create supply document

        // Skipped when the flag is off or when the forecast has no supplies document to copy items
        // from.
        if (request.CreateSuppliesDocument && forecast.SuppliesDocumentSerial != null)
        {
            // The document type code comes from a configuration key and is converted with ToInt.
            var keyValueResponse = await _mediator.Send(new GetKeyValueQuery(){Key = "CodeSanadMoadelMasraf"});

            var documentType = keyValueResponse.Data.ToInt();

            // Passes a single serial with PageNo -1 to fetch that document's items for the current
            // fiscal year.
            var itemResult = await _mediator.Send(new GetAllWareHouseDocumentItemQuery()
            {
                Serials = [forecast.SuppliesDocumentSerial.Value],
                FiscalYear = fiscalYear,
                PageNo = -1,
            });

            var items = itemResult.Data.Result;

            // Only the store code of the first supply formula row is used, and First throws
            // InvalidOperationException if there are no rows.
            var formulaResult = await unitOfWork.FormulaRepository.GetAllSupplyAsync(forecast.FormulaSerial);

            var factorItemParams = new List<FactorItemParamDto>();

            foreach (var item in items)
            {
                // Each quantity is scaled by request.Qty / forecast.Qty and rounded to the unit's
                // decimal count. For example, an order of 50 against a forecast of 200 turns an
                // item qty of 8 with 2 decimals into 2.00. Math.Round rounds midpoints to even.
                factorItemParams.Add(new FactorItemParamDto()
                {
                    Product = new FactorItemProductParamDto()
                    {
                        Code = item.ProductCode,
                        PropertyCode = item.ProductPropertyCode,
                    },
                    UnitCode = item.UnitCode,
                    Qty = Math.Round(request.Qty * item.Qty / forecast.Qty, (int)item.UnitDecimalCount),
                    ProductTrackingCode = request.TrackingCode,
                    ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                });
            }

            // Time is one second after now, and the new document serial returned in result.Data is
            // linked to the order below.
            var result = await _mediator.Send(new CreateFactorCommand()
            {
                DocumentType = new DocumentTypeDto() {Code = documentType},
                Correspondent = new CorrespondentDto() {Code = forecast.CorrespondentCode},
                Store = new StoreDto() {Code = formulaResult.Result.First().StoreCode},
                FiscalYear = fiscalYear,
                Date = request.RegDate,
                Time = now.AddSeconds(1).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new CurrencyTypeDto() {Code = _tokenHelper.LoginInfo.BaseCurrencyCode},
                Items = factorItemParams,
                IsQtyRegistration = true,
            });

            messages.Add(result.Message);

            // The last argument tags the link kind: 1 here, 2 for wastes and 0 for the production
            // document.
            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, result.Data, fiscalYear, 1);
        }

        #endregion

        #region create waste document

        // Mirrors the supply block but uses the wastes document serial, the waste formula rows,
        // its own key and a two-second offset.
        if (request.CreateWastesDocument && forecast.WastesDocumentSerial != null)
        {
            var keyValueResponse = await _mediator.Send(new GetKeyValueQuery(){Key = "CodeSanadMoadelZaieat"});

            var documentType = keyValueResponse.Data.ToInt();

            var itemResult = await _mediator.Send(new GetAllWareHouseDocumentItemQuery()
            {
                Serials = [forecast.WastesDocumentSerial.Value],
                FiscalYear = fiscalYear,
                PageNo = -1,
            });

            var items = itemResult.Data.Result;

            var formulaResult = await unitOfWork.FormulaRepository.GetAllWasteAsync(forecast.FormulaSerial);

            var factorItemParams = new List<FactorItemParamDto>();

            foreach (var item in items)
            {
                factorItemParams.Add(new FactorItemParamDto()
                {
                    Product = new FactorItemProductParamDto()
                    {
                        Code = item.ProductCode,
                        PropertyCode = item.ProductPropertyCode,
                    },
                    UnitCode = item.UnitCode,
                    Qty = Math.Round(request.Qty * item.Qty / forecast.Qty, (int)item.UnitDecimalCount),
                    ProductTrackingCode = request.TrackingCode,
                    ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                });
            }

            var result = await _mediator.Send(new CreateFactorCommand()
            {
                DocumentType = new DocumentTypeDto() {Code = documentType},
                Correspondent = new CorrespondentDto() {Code = forecast.CorrespondentCode},
                Store = new StoreDto() {Code = formulaResult.Result.First().StoreCode},
                FiscalYear = fiscalYear,
                Date = request.RegDate,
                Time = now.AddSeconds(2).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new CurrencyTypeDto() {Code = _tokenHelper.LoginInfo.BaseCurrencyCode},
                Items = factorItemParams,
                IsQtyRegistration = true,
            });

            messages.Add(result.Message);

            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, result.Data, fiscalYear, 2);
        }

        #endregion

        #region create cost document

        // Needs no forecast document serial. Every forecast cost is copied as an order cost,
        // scaled like the item quantities and rounded to the base currency's decimal count; for
        // example, 1000 on a forecast of 200 becomes 250 for an order of 50.
        if (request.CreateCostDocument)
        {
            var costs = await unitOfWork.ForecastRepository.GetAllCostAsync(forecast.Code);

            var baseCurrencyDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

            foreach (var cost in costs.Result)
            {
                var orderCost = new OrderCost(orderSerial: entity.Serial, costTypeCode: cost.CostTypeCode, amount: Math.Round(request.Qty * cost.Amount / forecast.Qty, baseCurrencyDecimalCount), summary: cost.Summary);

                await unitOfWork.OrderRepository.InsertCostAsync(orderCost);
            }
        }

        #endregion

        #region  create production document

        // Books a single item, the forecast's own product at the full requested quantity, into the
        // forecast's store rather than a formula store.
        if (request.CreateProductionDocument)
        {
            var keyValueResponse = await _mediator.Send(new GetKeyValueQuery(){Key = "CodeSanadMoadelTolid"});

            var workBenchDocumentTypeCode = keyValueResponse.Data.ToInt();

            // Uses the same correspondent, currency and rate as the other documents, with a
            // three-second offset so it sorts last.
            var workBenchDocumentResult = await _mediator.Send(new CreateFactorCommand()
            {
                DocumentType = new DocumentTypeDto() {Code = workBenchDocumentTypeCode},
                Correspondent = new CorrespondentDto() {Code = forecast.CorrespondentCode},
                Store = new StoreDto() {Code = forecast.StoreCode},
                FiscalYear = fiscalYear,
                Date = request.RegDate,
                Time = now.AddSeconds(3).GetFullTime(),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new CurrencyTypeDto() {Code = _tokenHelper.LoginInfo.BaseCurrencyCode},
                Items =
                [
                    new FactorItemParamDto()
                    {
                        Product = new FactorItemProductParamDto()
                        {
                            Code = forecast.ProductCode,
                            PropertyCode = forecast.ProductPropertyCode,
                        },
                        UnitCode = forecast.UnitCode,
                        Qty = request.Qty,
                        ProductTrackingCode = request.TrackingCode,
                        ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                    }
                ],
                IsQtyRegistration = true,
            });

            messages.Add(workBenchDocumentResult.Message);

            // Link kind 0 marks this as the production document.
            await unitOfWork.OrderRepository.InsertDocumentLinkAsync(entity.Serial, workBenchDocumentResult.Data, fiscalYear, 0);
        }

        #endregion

        // Written only after all requested documents and costs have been created, with action code
        // "Ins" and the order serial as text.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد کارت تولید بر مبنای درخواست"), "Ins", entity.Serial.ToString());

        // Messages run in the order order, supplies, wastes, production; the cost rows add none.
        return new BaseCommandResponse<long>
        {
            Data = entity.Serial,
            Message = messages.Join<string>("<br >"),
        };
    }
}
