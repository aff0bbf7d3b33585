/*
 * Creates a production forecast card and posts the warehouse documents that belong to it. The
 * handler first sends three mediator queries that work out the supplies, wastes and costs for the
 * formula serial and quantity. It then loads the production request, which fills the product, unit
 * and correspondent fields of the new Forecast entity, and inserts the entity with one numbered
 * cost row per cost. If supply or waste lines exist, it sends a CreateFactorCommand for each
 * group, and it always sends a third one for the produced item. Each returned document serial is
 * written back onto the forecast, and the documents' messages are joined into the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.ForecastAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Commands;

/// <summary>
/// Handles CreateForecastCommand and returns the new forecast's code in Data. Repository reads and
/// writes go through the unit of work taken at the start of Handle, and the factor commands are
/// completed against the unit of work that the context returns.
/// </summary>
internal sealed class CreateForecastCommandHandler : IRequestHandler<CreateForecastCommand, BaseCommandResponse<long>>
{
    #region Fields

    /// <summary>
    /// Source of the unit of work whose repositories read the production request and the document
    /// types, and store the forecast, its costs and its document serials.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// Supplies the login info: the current fiscal year and the base currency code set on every
    /// document created here.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Turns the message texts into the user's language, both for errors and for document
    /// summaries.
    /// </summary>
    private readonly ITranslate _translate;
    /// <summary>
    /// Dispatches the three calculation queries, the key-value setting lookups and the
    /// CreateFactorCommand sends.
    /// </summary>
    private readonly IMediator _mediator;

    #endregion

    #region Ctors

    public CreateForecastCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                        ITokenHelper tokenHelper,
                                        ITranslate translate,
                                        IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
        _mediator = mediator;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Steps run in a fixed order: calculate, insert the forecast and its costs, then the supplies,
    /// wastes and production documents. A missing or unknown supplies or production document type
    /// throws ApplicationException after the forecast and its costs have already been handed to the
    /// repository, and in that case no response is built.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreateForecastCommand request,
                                                        CancellationToken cancellationToken)
    {
        #region get unit of work

        // This unit of work serves every repository call in the handler, so the forecast, its
        // costs and its serial updates go through one instance.
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #endregion

        #region supplies

        // Supply lines come from a separate query that takes the formula serial, the quantity and
        // the request's tracking code and date. Each line already carries its own store, unit,
        // tracking data and SumPrice, and those are copied onto the factor items below.
        var suppliesOut = await _mediator.Send(new CalculateForecastSupplyQuery
                                               {
                                                   FormulaSerial = request.FormulaSerial,
                                                   Qty = request.Qty,
                                                   TrackingCode = request.TrackingCode,
                                                   TrackingDate = request.TrackingDate
                                               }, cancellationToken);
        // Data is dereferenced with the null-forgiving operator, so this code relies on the query
        // always returning a result set. Its Result list is enumerated later without a null check.
        ResultSet<ForecastSupplyDto> supplies = suppliesOut.Data!;

        #endregion

        #region wastes

        // Wastes are calculated from the same four inputs as supplies, but by their own query.
        var wastesOut = await _mediator.Send(new CalculateForecastWasteQuery
                                             {
                                                 FormulaSerial = request.FormulaSerial,
                                                 Qty = request.Qty,
                                                 TrackingCode = request.TrackingCode,
                                                 TrackingDate = request.TrackingDate
                                             }, cancellationToken);
        ResultSet<ForecastWasteDto> wastes = wastesOut.Data!;

        #endregion

        #region costs

        // Costs depend only on the formula serial and the quantity. Unlike supplies and wastes,
        // they take no tracking code or date.
        var costsOut = await _mediator.Send(new CalculateForecastCostQuery
                                            {
                                                FormulaSerial = request.FormulaSerial,
                                                Qty = request.Qty,
                                            }, cancellationToken);
        ResultSet<ForecastCostDto> costs = costsOut.Data!;

        #endregion

        #region production request

        // The production request gives the product code, property code, unit, product name and
        // correspondent. These go on the forecast and also on every document created below.
        RequestDto productionRequest = await unitOfWork.RequestRepository.GetAsync(request.RequestCode);

        #endregion

        #region get fiscal year

        // The fiscal year comes from the login token and is narrowed to short. It is stored on the
        // forecast, set on each document, and passed to each serial update.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        #endregion

        #region create forecast

        //get current shamsi date
        string currentDate = DateTime.Now.GetSystemDate();

        //get current time
        string currentTime = DateTime.Now.GetFullTime();

        //messages
        var messages = new List<string>();

        //number of seconds added to time to maintain transaction order like factors
        DateTime now = DateTime.Now;

        //forecast entity
        var entity = new Domain.Entities.Production.ForecastAggregate.Forecast(request.RequestCode,
                                                                                request.FormulaSerial,
                                                                                productionRequest.ProductName + "/" +
                                                                                productionRequest.CorrespondentName,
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
                                                                                request.Code);
        // The forecast row is inserted before the cost rows and the documents, because those later
        // steps and the serial updates use entity.Code as their key.
        await unitOfWork.ForecastRepository.InsertAsync(entity);

        //loop in costs
        var iForecastCost = 1;
        // Each cost becomes a ForecastCost row numbered from 1 in result order; for example, three
        // costs get 1, 2 and 3. An empty cost list inserts no cost rows.
        foreach (ForecastCostDto item in costs.Result!)
        {
            var cost = new ForecastCost(entity.Code, item.CostTypeCode, item.Amount, item.Summary, iForecastCost);
            await unitOfWork.ForecastRepository.InsertCostAsync(cost);
            iForecastCost++;
        }

        #endregion

        #region create supplies document

        //check exist supplies
        if (supplies.Result!.Any())
        {
            //get document type code
            var codeSanadMoadel =
                await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelPishMasraf" });
            // The setting value is parsed to int. A value of zero or less counts as not
            // configured, and a positive code must also exist in DocumentTypeRepository. Either
            // failure throws the same translated configuration error before any supply items are
            // built.
            var suppliesDocumentTypeCode = codeSanadMoadel.Data!.ToInt();
            if (suppliesDocumentTypeCode <= 0)
                throw new ApplicationException(_translate.GetValue(
                                                                   "نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));
            if (!await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(suppliesDocumentTypeCode))
                throw new
                    ApplicationException(_translate.GetValue(
                                                             "نوع سند معادل مصرف مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

            //create factor items
            var itemsD = new List<FactorItemParamDto>();
            // Each supply line becomes one factor item carrying product and property code, unit,
            // quantity, tracking code, local tracking date and the precomputed SumPrice.
            foreach (ForecastSupplyDto item in supplies.Result!)
            {
                itemsD.Add(new FactorItemParamDto
                           {
                               Product = new FactorItemProductParamDto
                                         {
                                             Code = item.ProductCode,
                                             PropertyCode = item.ProductPropertyCode
                                         },
                               UnitCode = item.UnitCode,
                               Qty = item.Qty,
                               ProductTrackingCode = item.TrackingCode,
                               ProductTrackingDate = item.TrackingDateLocal,
                               SumPrice = item.SumPrice
                           });
            }

            //create document
            BaseCommandResponse<long> response1 =
                await _mediator.Send(await new CreateFactorCommand
                                     {
                                         DocumentType =
                                             new DocumentTypeDto
                                             { Code = suppliesDocumentTypeCode },
                                         Correspondent =
                                             new CorrespondentDto
                                             { Code = productionRequest.CorrespondentCode },
                                         Store =
                                             new StoreDto
                                             {
                                                 Code = supplies.Result!.FirstOrDefault()!.StoreCode
                                             },
                                         FiscalYear = fiscalYear,
                                         Date = request.RegDate,
                                         Time = DateExtensions.GetFullTime(now.AddSeconds(2)),
                                         Summary =
                                             string.Format(
                                                           _translate.GetValue("سند مصرف اتوماتیک پیش بینی تولید {0}"),
                                                           productionRequest.ProductName),
                                         CurrencyRate = 1,
                                         SaleSystemCode = (long)SaleSystemType.Trade,
                                         CurrencyType =
                                             new CurrencyTypeDto
                                             {
                                                 Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                                             },
                                         Items = itemsD,
                                         IsQtyRegistration = true
                                     }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);
            // The supplies document was built with the first supply line's store code, so all
            // supply lines share one store. Its time is the handler's start time plus 2 seconds,
            // which orders it before the wastes document (plus 3) and the production document
            // (plus 4). Its message is kept for the response, and its serial in Data is then
            // stored as the forecast's supplies document serial.
            messages.Add(response1.Message!);

            //update supplies document serial
            await unitOfWork.ForecastRepository
                            .UpdateSupplyDocumentSerial(entity.Code, fiscalYear, response1.Data);
        }

        #endregion

        #region create wastes document

        //check exist wastes
        if (wastes.Result!.Any())
        {
            //get document type code
            var codeSanadMoadel =
                await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelPishZaieat" });
            // Wastes read their document type from the CodeSanadMoadelPishZaieat setting, parsed
            // to int.
            var wastesDocumentTypeCode = codeSanadMoadel.Data!.ToInt();

            //create factor items
            var itemsD = new List<FactorItemParamDto>();
            // Waste items are built exactly like supply items, one per waste line, with its
            // SumPrice.
            foreach (ForecastWasteDto item in wastes.Result!)
            {
                itemsD.Add(new FactorItemParamDto
                           {
                               Product = new FactorItemProductParamDto
                                         {
                                             Code = item.ProductCode,
                                             PropertyCode = item.ProductPropertyCode
                                         },
                               UnitCode = item.UnitCode,
                               Qty = item.Qty,
                               ProductTrackingCode = item.TrackingCode,
                               ProductTrackingDate = item.TrackingDateLocal,
                               SumPrice = item.SumPrice
                           });
            }

            //create document
            BaseCommandResponse<long> response2 =
                await _mediator.Send(await new CreateFactorCommand
                                     {
                                         DocumentType =
                                             new DocumentTypeDto
                                             { Code = wastesDocumentTypeCode },
                                         Correspondent =
                                             new CorrespondentDto
                                             { Code = productionRequest.CorrespondentCode },
                                         Store = new StoreDto
                                         {
                                             Code = wastes.Result!.FirstOrDefault()!.StoreCode
                                         },
                                         FiscalYear = fiscalYear,
                                         Date = request.RegDate,
                                         Time = DateExtensions.GetFullTime(now.AddSeconds(3)),
                                         Summary =
                                             string.Format(
                                                           _translate.GetValue("سند ضایعات اتوماتیک پیش بینی تولید {0}"),
                                                           productionRequest.ProductName),
                                         CurrencyRate = 1,
                                         SaleSystemCode = (long)SaleSystemType.Trade,
                                         CurrencyType =
                                             new CurrencyTypeDto
                                             {
                                                 Code = _tokenHelper.LoginInfo.BaseCurrencyCode
                                             },
                                         Items = itemsD,
                                         IsQtyRegistration = true
                                     }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()), cancellationToken);
            // The wastes document takes the first waste line's store and the start time plus 3
            // seconds. Its message is kept, and its serial is stored as the forecast's waste
            // document serial.
            messages.Add(response2.Message!);

            //update wastes document serial
            await unitOfWork.ForecastRepository
                            .UpdateWasteDocumentSerial(entity.Code, fiscalYear, response2.Data);
        }

        #endregion

        #region create production document

        //get document type code
        var codeSanadMoadel2 =
            await _mediator.Send(new GetKeyValueQuery { Key = "CodeSanadMoadelPishTolid" });
        // The production document is created whether or not any supplies or wastes existed. Its
        // type comes from the CodeSanadMoadelPishTolid setting.
        var productionDocumentTypeCode = codeSanadMoadel2.Data!.ToInt();
        // The type code must be positive and must exist as a document type, the same rule the
        // supplies type follows, or the translated production error is thrown.
        if (productionDocumentTypeCode <= 0)
            throw new ApplicationException(_translate.GetValue(
                                                               "نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));
        if (!await unitOfWork.DocumentTypeRepository.IsEntityExistsAsync(productionDocumentTypeCode))
            throw new
                ApplicationException(_translate.GetValue(
                                                         "نوع سند معادل تولید مواد مشخص نشده. لطفا در قسمت تنظیمات سیستم تولید نوع سند را مشخص کنید"));

        //create document
        BaseCommandResponse<long> response3 =
            await _mediator.Send(await new CreateFactorCommand
                                 {
                                     DocumentType =
                                         new DocumentTypeDto
                                         { Code = productionDocumentTypeCode },
                                     Correspondent =
                                         new CorrespondentDto
                                         { Code = productionRequest.CorrespondentCode },
                                     Store = new StoreDto { Code = request.StoreCode },
                                     FiscalYear = fiscalYear,
                                     Date = request.RegDate,
                                     Time = DateExtensions.GetFullTime(now.AddSeconds(4)),
                                     Summary =
                                         string.Format(
                                                       _translate.GetValue(
                                                                           "سند اعلامیه تولید اتوماتیک پیش بینی تولید {0}"),
                                                       productionRequest.ProductName),
                                     CurrencyRate = 1,
                                     SaleSystemCode = (long)SaleSystemType.Trade,
                                     CurrencyType =
                                         new CurrencyTypeDto
                                         { Code = _tokenHelper.LoginInfo.BaseCurrencyCode },
                                     Items = new List<FactorItemParamDto>
                                             {
                                                 new FactorItemParamDto
                                                 {
                                                     // The single item is the requested product itself,
                                                     // in the request's unit and Qty. It carries the
                                                     // request's tracking code, and the TrackingDate is
                                                     // converted with GetSystemDate only when it is not
                                                     // null. No SumPrice is set. The document's store is
                                                     // request.StoreCode, the forecast's own store,
                                                     // rather than a store taken from a calculated line.
                                                     Product = new FactorItemProductParamDto
                                                               {
                                                                   Code = productionRequest.ProductCode,
                                                                   PropertyCode =
                                                                       productionRequest.ProductPropertyCode
                                                               },
                                                     UnitCode = productionRequest.UnitCode,
                                                     Qty = request.Qty,
                                                     ProductTrackingCode = request.TrackingCode,
                                                     ProductTrackingDate =
                                                         request.TrackingDate?.GetSystemDate()
                                                 }
                                             },
                                     IsQtyRegistration = true
                                 }.CompleteAsync(_unitOfWorkContext.GetUnitOfWork()));
        // The production document's time is the start time plus 4 seconds, so it follows the
        // consumption documents. Its message is kept, and its serial is stored as the forecast's
        // production document serial.
        messages.Add(response3.Message!);

        //update production document serial
        await unitOfWork.ForecastRepository
                        .UpdateProductionDocumentSerial(entity.Code, fiscalYear, response3.Data);

        #endregion

        #region output

        // Data carries the forecast code, and Message joins the collected document messages with a
        // line-break tag. For example, with supplies and no wastes, Message holds the supplies
        // message followed by the production message.
        return new BaseCommandResponse<long>
               {
                   Data = entity.Code,
                   Message = messages.Join("<br >")
               };

        #endregion
    }

    #endregion
}
