/*
 * Builds a production forecast and its inventory documents in one handler. It first sends three
 * queries for the supplies, wastes and costs of the formula at the requested quantity. It then
 * loads the production request for product and correspondent data, and inserts the forecast with
 * numbered cost rows. Through CreateFactorCommand it raises a supply document and a waste document
 * when those lists are not empty, then a production document. It stores each returned serial back
 * on the forecast and returns the forecast code with the documents' messages joined.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

internal sealed class CreateForecastCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITokenHelper tokenHelper,
    ITranslate translate,
    IMediator mediator
) : IRequestHandler<CreateForecastCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;
    private readonly IMediator _mediator = mediator;

    public async Task<BaseCommandResponse<long>> Handle(
        CreateForecastCommand request,
        CancellationToken cancellationToken
    )
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The supply and waste queries also receive the tracking code and date, while the cost
        // query below is sent only the formula serial and quantity.
        var suppliesResponse = await _mediator.Send(
            new CalculateForecastSupplyQuery()
            {
                FormulaSerial = request.FormulaSerial,
                Qty = request.Qty,
                TrackingCode = request.TrackingCode,
                TrackingDate = request.TrackingDate,
            },
            cancellationToken
        );
        // Only Data is kept from each response; its Result collection drives the cost loop and the
        // item lists further down.
        var supplies = suppliesResponse.Data;
        var wastesResponse = await _mediator.Send(
            new CalculateForecastWasteQuery()
            {
                FormulaSerial = request.FormulaSerial,
                Qty = request.Qty,
                TrackingCode = request.TrackingCode,
                TrackingDate = request.TrackingDate,
            },
            cancellationToken
        );
        var wastes = wastesResponse.Data;
        var costsResponse = await _mediator.Send(
            new CalculateForecastCostQuery()
            {
                FormulaSerial = request.FormulaSerial,
                Qty = request.Qty,
            },
            cancellationToken
        );
        var costs = costsResponse.Data;
        // The production request supplies the product, property, unit and correspondent codes used
        // for the forecast and for all three documents.
        var productionRequest = await unitOfWork.RequestRepository.GetAsync(request.RequestCode);
        // The fiscal year comes from the login token, converted to short. It is shared by the
        // forecast, every document and every serial update.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var systemDate = DateTime.Now.GetSystemDate();
        var fullTime = DateTime.Now.GetFullTime();
        // Collects the message returned by each created document, in creation order, for the final
        // reply.
        List<string> messages = [];
        // One base time is taken so the documents get times from 2, 3 and 4 seconds after it. With
        // a base of 10:00:00, supplies use 10:00:02, wastes 10:00:03 and production 10:00:04.
        var dateTime = DateTime.Now;
        // The forecast title is the product name and the correspondent name joined by a slash.
        // request.Code is passed last and may be null.
        var entity = new Domain.Entities.Production.ForecastAggregate.Forecast(
            request.RequestCode,
            request.FormulaSerial,
            productionRequest.ProductName + "/" + productionRequest.CorrespondentName,
            productionRequest.ProductCode,
            productionRequest.ProductPropertyCode,
            productionRequest.UnitCode,
            request.Qty,
            request.StoreCode,
            request.TrackingCode,
            request.TrackingDate,
            request.RegDate,
            request.Summary,
            fiscalYear,
            request.Code
        );
        // The forecast is inserted before any cost or document, and entity.Code is then used as
        // the key for its costs and for the three serial updates.
        await unitOfWork.ForecastRepository.InsertAsync(entity);
        // Cost rows are numbered from 1 in the order the cost query returns them, so three costs
        // get indexes 1, 2 and 3.
        var costIndex = 1;
        foreach (var cost in costs.Result)
        {
            var entityCost = new ForecastCost(
                entity.Code,
                cost.CostTypeCode,
                cost.Amount,
                cost.Summary,
                costIndex
            );
            await unitOfWork.ForecastRepository.InsertCostAsync(entityCost);
            costIndex++;
        }
        // The supply document is created only when the supply query returned at least one item.
        if (supplies.Result.Any())
        {
            // The document type comes from the key-value setting CodeSanadMoadelPishMasraf,
            // converted to int. A value of zero or less, or one that matches no document type,
            // ends the command with an ApplicationException. By that point the forecast and its
            // costs have already been passed to the repository.
            var suppliesDocumentTypeCode = (
                await _mediator.Send(
                    new GetKeyValueQuery() { Key = "CodeSanadMoadelPishMasraf" }
                )
            ).Data.ToInt();
            if (suppliesDocumentTypeCode <= 0)
            {
                throw new ApplicationException(
                    _translate.GetValue(
                        "نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"
                    )
                );
            }
            if (!(await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(suppliesDocumentTypeCode)))
            {
                throw new ApplicationException(
                    _translate.GetValue(
                        "نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"
                    )
                );
            }

            // Each supply line becomes one document item carrying its product, property, unit,
            // quantity, tracking data, total price and its own store code.
            List<FactorItemParamDto> items = [];
            foreach (var item in supplies.Result)
            {
                items.Add(
                    new()
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode,
                        },
                        UnitCode = item.UnitCode,
                        Qty = item.Qty,
                        ProductTrackingCode = item.TrackingCode,
                        ProductTrackingDate = item.TrackingDateLocal,
                        SumPrice = item.SumPrice,
                        StoreCode = item.StoreCode,
                    }
                );
            }
            // A header store is set only when the lines with a positive store code share exactly
            // one store. For example, stores 4, 4 and 0 reduce to [4] and give header store 4,
            // while 4 and 6 give two codes and no header store.
            var storeCodes = supplies
                .Result.Select(x => x.StoreCode)
                .Where(x => x > 0)
                .Distinct()
                .ToList();
            // Currency rate 1, sale system 1 and the login's base currency are the same for all
            // three documents, and IsQtyRegistration is true on each.
            var suppliesFactorResponse = await _mediator.Send(
                new CreateFactorCommand()
                {
                    DocumentType = new() { Code = suppliesDocumentTypeCode },
                    Correspondent = new() { Code = productionRequest.CorrespondentCode },
                    Store = storeCodes.Count == 1 ? new() { Code = storeCodes[0] } : null,
                    FiscalYear = fiscalYear,
                    Date = request.RegDate,
                    Time = dateTime.AddSeconds(2).GetFullTime(),
                    Summary = string.Format(
                        _translate.GetValue("سند مصرف اتوماتیک پیش بینی تولید {0}"),
                        productionRequest.ProductName
                    ),
                    CurrencyRate = 1,
                    SaleSystemCode = 1,
                    CurrencyType = new() { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                    Items = items,
                    IsQtyRegistration = true,
                },
                cancellationToken
            );
            // The document's message is kept for the reply, and its returned Data is saved as the
            // forecast's supply document serial under the same fiscal year.
            messages.Add(suppliesFactorResponse.Message);
            await unitOfWork.ForecastRepository.UpdateSupplyDocumentSerial(
                entity.Code,
                fiscalYear,
                suppliesFactorResponse.Data
            );
        }

        // The waste document follows the same steps as the supply document, using the key
        // CodeSanadMoadelPishZaieat and the time 3 seconds after the base.
        if (wastes.Result.Any())
        {
            var wastesDocumentTypeCode = (
                await _mediator.Send(
                    new GetKeyValueQuery() { Key = "CodeSanadMoadelPishZaieat" }
                )
            ).Data.ToInt();

            List<FactorItemParamDto> items = [];
            foreach (var item in wastes.Result)
            {
                items.Add(
                    new()
                    {
                        Product = new()
                        {
                            Code = item.ProductCode,
                            PropertyCode = item.ProductPropertyCode,
                        },
                        UnitCode = item.UnitCode,
                        Qty = item.Qty,
                        ProductTrackingCode = item.TrackingCode,
                        ProductTrackingDate = item.TrackingDateLocal,
                        SumPrice = item.SumPrice,
                        StoreCode = item.StoreCode,
                    }
                );
            }
            var storeCodes = wastes
                .Result.Select(x => x.StoreCode)
                .Where(x => x > 0)
                .Distinct()
                .ToList();
            var wastesFactorResponse = await _mediator.Send(
                new CreateFactorCommand()
                {
                    DocumentType = new() { Code = wastesDocumentTypeCode },
                    Correspondent = new() { Code = productionRequest.CorrespondentCode },
                    Store = storeCodes.Count == 1 ? new() { Code = storeCodes[0] } : null,
                    FiscalYear = fiscalYear,
                    Date = request.RegDate,
                    Time = dateTime.AddSeconds(3).GetFullTime(),
                    Summary = string.Format(
                        _translate.GetValue("سند ضایعات اتوماتیک پیش بینی تولید {0}"),
                        productionRequest.ProductName
                    ),
                    CurrencyRate = 1,
                    SaleSystemCode = 1,
                    CurrencyType = new() { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                    Items = items,
                    IsQtyRegistration = true,
                },
                cancellationToken
            );
            messages.Add(wastesFactorResponse.Message);
            await unitOfWork.ForecastRepository.UpdateWasteDocumentSerial(
                entity.Code,
                fiscalYear,
                wastesFactorResponse.Data
            );
        }
        // The production document is created whether or not the supply and waste documents were.
        // Its type comes from CodeSanadMoadelPishTolid and is checked the same way as the supply
        // type.
        var productionDocumentTypeCodeResponse = await _mediator.Send(
            new GetKeyValueQuery() { Key = "CodeSanadMoadelPishTolid" }
        );
        var productionDocumentTypeCode = productionDocumentTypeCodeResponse.Data.ToInt();
        if (productionDocumentTypeCode <= 0)
        {
            throw new ApplicationException(
                _translate.GetValue(
                    "نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"
                )
            );
        }
        if (!(await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(productionDocumentTypeCode)))
        {
            throw new ApplicationException(
                _translate.GetValue(
                    "نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"
                )
            );
        }
        // The production document has a single item for the produced product at the requested
        // quantity and sets no price. Its header store is taken directly from the request.
        var productionFactorResponse = await _mediator.Send(
            new CreateFactorCommand()
            {
                DocumentType = new() { Code = productionDocumentTypeCode },
                Correspondent = new() { Code = productionRequest.CorrespondentCode },
                Store = new() { Code = request.StoreCode },
                FiscalYear = fiscalYear,
                Date = request.RegDate,
                Time = dateTime.AddSeconds(4).GetFullTime(),
                Summary = string.Format(
                    _translate.GetValue("سند اعلامیه تولید اتوماتیک پیش بینی تولید {0}"),
                    productionRequest.ProductName
                ),
                CurrencyRate = 1,
                SaleSystemCode = 1,
                CurrencyType = new() { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                Items =
                [
                    new()
                    {
                        // The item's tracking date is the request's tracking date converted with
                        // GetSystemDate, or null when the request has none.
                        Product = new()
                        {
                            Code = productionRequest.ProductCode,
                            PropertyCode = productionRequest.ProductPropertyCode,
                        },
                        UnitCode = productionRequest.UnitCode,
                        Qty = request.Qty,
                        ProductTrackingCode = request.TrackingCode,
                        ProductTrackingDate = request.TrackingDate?.GetSystemDate(),
                    },
                ],
                IsQtyRegistration = true,
            }
        );
        messages.Add(productionFactorResponse.Message);
        // The production document's Data becomes the forecast's production serial under the same
        // fiscal year.
        await unitOfWork.ForecastRepository.UpdateProductionDocumentSerial(
            entity.Code,
            fiscalYear,
            productionFactorResponse.Data
        );

        // Data is the forecast code. The messages are joined with "<br >", so when both optional
        // documents were made, the reply holds three messages.
        return new()
        {
            Data = entity.Code,
            Message = messages.Join("<br >"),
        };
    }
}
