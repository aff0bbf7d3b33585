/*
 * Saves an edit to an existing sale or purchase invoice and then runs the checks and follow-up
 * steps that depend on it. Handle confirms the invoice exists and rebuilds its header and items
 * from the request. It records the removed products, writes the update, and may reject it for
 * negative stock or invalid tracking data. Only after those checks does it clear a cancelled
 * state, optionally hand the invoice to ExecuteValtelixRobotAsync for user-task automation, and
 * write an edit log entry.
 */
using Utils;
using AutoMapper;
using FluentValidation.Results;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Base;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

internal sealed class UpdateFactorCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    ITokenHelper tokenHelper,
    IMediator mediator)
    : IRequestHandler<UpdateFactorCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateFactorCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Captured once here and passed to the robot step as the triggering user; the header below
        // reads the same login value again for its own user field.
        var issuerUserCode = tokenHelper.LoginInfo.UserCode!.ToInt();
        // Only used as an existence check: the header loaded here is not merged, and the saved
        // invoice is built entirely from the request.
        var headers = await unitOfWork.BaseFactorRepository.GetHeaderAsync([request.Serial!.Value], request.FiscalYear);
        if (headers.FirstOrDefault() == null)
            throw new ApplicationException(translate.GetValue("فاکتور پیدا نشد"));
        // A new header replaces the stored one, stamped with the current user and the local server
        // time.
        var factor = new FactorHeaderBase
        (
            request.Serial!.Value,
            request.FiscalYear,
            (int)request.DocumentType.StateInOut,
            request.Date,
            request.Time,
            request.CurrencyType.Code,
            request.CurrencyRate,
            request.Correspondent.Code,
            request.ReferenceCode,
            request.Number,
            request.IsQtyRegistration,
            request.Summary,
            request.MarketerCode,
            request.ProductDeliveryAddress,
            request.CorrespondentTitle,
            request.CorrespondentTel,
            tokenHelper.LoginInfo.UserCode!.ToInt(),
            DateTime.Now,
            request.RoundAmount,
            request.RoundAmountBase
        );
        
        foreach (var item in request.Items)
        {
            // An item with no store of its own takes the request's store, and 0 if neither is set.
            // Modifier names are joined with commas, for example "Cheese,Sauce", and an empty or
            // null modifier list gives null rather than an empty string.
            var factorItem = factor.AddItem(item.Product.Code, item.Product.PropertyCode, item.ProductSerialNumber,
                item.ProductExpireDate, item.ProductTrackingCode, item.ProductTrackingDate, item.Product.TrackingState,
                item.UnitCode, item.Qty, item.QtyInMainUnit, item.SumPrice, item.Discount, item.Tax, item.Toll,
                item.Index, item.BaseCode, item.StoreCode ?? request.Store?.Code ?? 0, item.Summary, item.Code,
                item.Product.Name, item.Modifiers == null ? null : item.Modifiers.Any() ? item.Modifiers?.Select(x => x.Name).Join(",") : null,summeryRiz01:item.SummeryRiz01);

            if (item.Modifiers != null)
                foreach (var modifier in item.Modifiers)
                    factorItem.AddModifier(modifier.Code, modifier.Price);
        }

        // The result is written back onto the request as an out value, so the caller can read
        // which products this edit removed.
        request.Out_DeletedProducts = await unitOfWork.BaseFactorRepository.GetDeletedProductsAsync(
            request.FiscalYear, 
            request.Serial!.Value, 
            request.Items);
        
        await unitOfWork.BaseFactorRepository.UpdateAsync(factor);
        // The stock check applies only outside shop mode, and only to document types that move
        // inventory out of a store.
        if (request.IsShopMode.Not() && request.DocumentType.IsInventoryEffectable &&
            request.DocumentType.StateInOut == StateInOut.Out)
        {
            var response = await mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" }, cancellationToken);
            // A missing or unparsable setting counts as false, so negative stock is refused unless
            // the setting is explicitly turned on.
            if ((response.Data.ToBool(false)).Not())
            {
                var messages = new List<string>();
                // Service products are skipped, and items are grouped by their effective store.
                // Unlike AddItem, this step does not fall back to 0, so an item with no store on
                // either the item or the request gets a null key and is skipped below.
                foreach (var group in request.Items
                             .Where(x => x.Product.IsServices.Not())
                             .GroupBy(x => x.StoreCode ?? request.Store?.Code))
                {
                    var storeCode = group.Key;
                    if (storeCode == null || storeCode <= 0) continue;
                    foreach (var item in group)
                    {
                        // Each item is queried on its own against the invoice's fiscal year and
                        // date, so a group of five items makes five repository calls.
                        var negativeItemRemains =
                            await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(factor.FiscalYear,
                                storeCode.Value, item.Product.Code, item.Product.PropertyCode,
                                item.ProductSerialNumber, factor.Date);
                        if (negativeItemRemains.Any())
                        {
                            // The store name is looked up again for every failing item, including
                            // repeats in the same store.
                            var storeName = (await unitOfWork.StoreRepository.GetAsync(storeCode.Value)).Name;
                            messages.Add(string.Format(translate.GetValue(
                                    "موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"),
                                item.Product.Name, storeName, factor.Date.GetSystemDate() + " " + factor.Time));
                        }
                    }
                }

                // All shortfalls are collected first and then thrown together as one
                // newline-separated message, so the user sees every short item at once. This throw
                // happens after UpdateAsync has already been called.
                if (messages.Count != 0)
                    throw new ApplicationException(messages.Join("\n"));
            }
        }

        // This check covers the whole saved invoice whatever the shop mode or document type, but
        // only the first offending product appears in the message.
        var trackingStateNegativeRemainP = await unitOfWork.BaseFactorRepository
            .GetNegativeRemainedStatedProducts(factor.Serial, factor.FiscalYear, null);
        if (trackingStateNegativeRemainP.Any())
        {
            var modelName = trackingStateNegativeRemainP.First().ProductName;
            var serial = trackingStateNegativeRemainP.First().ProductSerialNumber;
            throw new ApplicationException(string.Format(
                translate.GetValue("عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است"), modelName, serial));
        }

        // A null flag is treated as false.
        if (request.IsReturnFromCanceled.ToBool(false))
        {
            await unitOfWork.BaseFactorRepository.UpdateCanceledStateAsync(request.Serial!.Value,request.FiscalYear,false);
        }
        
        if(request.IsExecuteValtelixRobot)
            await ExecuteValtelixRobotAsync(request, issuerUserCode, factor.Serial);
        
        // The log key is the fiscal year and serial joined by a semicolon; for example, year 3 and
        // serial 15 give "3;15".
        await unitOfWork.BaseFactorRepository.InsertLogAsync(translate.GetValue("ویرایش") + " " + request.DocumentType.Name + " WAV2", "Edit",
            factor.FiscalYear.ToString() + ";" + factor.Serial.ToString());
        
        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("ویرایش فاکتور با موفقیت انجام شد") };
    }

    /// <summary>
    /// Builds a single-row data payload describing the saved invoice and sends it as an on-event
    /// user task for the mapped trigger type.
    /// </summary>
    private async Task ExecuteValtelixRobotAsync(UpdateFactorCommand request,int issuerUserCode,long serial)
    {
        if (request.SaleSystemCode == 5)
            return;
        
        var triggerType = UserTaskTriggerType.None;
        // Parent codes 1, 2, 10 and 13 map to sale, sale return, buy and buy return triggers. Any
        // other code leaves the trigger at None, and nothing is sent.
        switch (request.DocumentType.ParentCode)
        {
            case 1:
                triggerType = request.SaleSystemCode == 5 ? UserTaskTriggerType.SalePosDoc : UserTaskTriggerType.SaleDoc;
                break;
            case 2:
                triggerType = UserTaskTriggerType.SaleReturnDoc;
                break;
            case 10:
                triggerType = UserTaskTriggerType.BuyDoc;
                break;
            case 13:
                triggerType = UserTaskTriggerType.BuyReturnDoc;
                break;
        }
    
        if (triggerType != UserTaskTriggerType.None)
        {
            
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();
            var isAutoPrintStore = 0;
            var response = await mediator.Send(new GetCorrespondentBalanceQuery
            {
                Code = request.Correspondent.Code
            });
            var remained = response.Data; // مانده
            
            // The header is read back through a query after the update, so values the request does
            // not carry, such as SumNetPrice and DateLocal, come from the saved invoice.
            var response2 = await mediator.Send(new GetFactorHeaderQuery{Serial = serial,FiscalYear = request.FiscalYear});
            var factor =  response2.Data;
            var stores = (await unitOfWork.BaseFactorRepository.GetStoresAsync(serial,request.FiscalYear)).ToList(); // انبار فاکتور
            if (triggerType == UserTaskTriggerType.SalePosDoc)
            {
                isAutoPrintStore = 1;
                 await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(serial,request.FiscalYear);
                await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(serial,request.FiscalYear);
            }
            // AccountBalance is "0" for a zero balance. Otherwise it is the absolute amount, the
            // base currency name and a debit or credit label chosen by sign; for example, -250
            // gives "250", the currency name, then the label used for negative balances.
            var robotData = new List<Dictionary<string, object?>>
            {
                new()
                {
                    {"FiscalYear", request.FiscalYear},
                    {"Serial", serial},
                    {"CorrespondentName", factor.CorrespondentTitle},
                    {"Summary",  factor.Summary},
                    {"CorrespondentCode", factor.CorrespondentCode},
                    {"CorrespondentMobileNo", factor.CorrespondentTel},
                    {"Amount", factor.SumNetPrice},
                    {"DocumentDateLocal", factor.DateLocal},
                    {"CurrentDateTime", DateTime.Now.GetSystemDate()},
                    {"AccountBalance", remained == 0 ? "0" :
                        Math.Abs(remained).ToString() + " " + tokenHelper.LoginInfo.BaseCurrencyName + " " +
                        (remained > 0 ? "بدهکار" : "بستانکار")},
                    {"Stores", stores.Join(",")},
                    {"IsAutoPrintStore", isAutoPrintStore}
                }
            };
            // The event is attributed to the user who made the edit, not to the invoice's
            // correspondent.
            await mediator.Send(new ExecuteOnEventUserTaskCommand
            {
                TriggerType = triggerType,
                EventUserCode = issuerUserCode,
                RobotModel = robotData
            });
        }
    }
}
