/*
 * Saves a sales invoice from the shop screen along one of two paths, then runs shared post-save
 * steps. With a POS system code or the POS module, articles and payments become shop-invoice DTOs
 * sent as a POS or shop creation command. Otherwise the header, articles and payment rows are
 * mapped through the sale and treasury services and inserted as one document. Either path leaves
 * its outcome in one ResultModel, which gates the rest: remembering the card bank, reading print
 * settings, reloading the saved header by serial and firing user-task events. Failures become
 * application or general errors through the base class.
 */
using Mapster;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.DTOs.Base.Template;
using RENNOTIA.Valtelix.Application.DTOs.General.M3Tables;
using RENNOTIA.Valtelix.Application.DTOs.General.Person;
using RENNOTIA.Valtelix.Application.DTOs.General.PublicData;
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Application.DTOs.Process;
using RENNOTIA.Valtelix.Application.DTOs.Process.ProjectCalendar;
using RENNOTIA.Valtelix.Application.DTOs.Process.ProjectSubject;
using RENNOTIA.Valtelix.Application.DTOs.Process.ProjectSubjectStatus;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.DocumentPayReceive;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Article;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductBarcode;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.DocumentTemplate.Queries;
using RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Currency.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.M3Tables.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Person.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Process3.ContractPeriods.Queries;
using RENNOTIA.Valtelix.Application.Features.Process3.Https.Queries;
using RENNOTIA.Valtelix.Application.Features.Process.Contract.Queries;
using RENNOTIA.Valtelix.Application.Features.Process.ProjectCalendar.Queries;
using RENNOTIA.Valtelix.Application.Features.Process.ProjectSubject.Queries;
using RENNOTIA.Valtelix.Application.Features.Process.ProjectSubjectStatus.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Article.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Repositories.Base.BaseFactor;
using RENNOTIA.Valtelix.Application.Services.Base;
using RENNOTIA.Valtelix.Application.Services.General.SmsTemplate;
using RENNOTIA.Valtelix.Application.Services.General.Telegram;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Services.PdfGenerator.Invoice;
using RENNOTIA.Valtelix.Application.UnitOfWork;
using RENNOTIA.Valtelix.Domain.Entities.WareHouse;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Fiscal;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Shared;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Services.Interfaces.Sale;
using RENNOTIA.Valtelix.UI.Services.Sale.Callout;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Shared.Kernel.Exceptions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Utils;
using static Utils.TextExtensions;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public partial class SaleApi : BaseApi
{
    /// <summary>
    /// Header and the article objects are changed in place: missing unit codes are filled by name
    /// lookup, and on the document path an empty currency is set to the login base currency.
    /// </summary>
    public async Task<ShopSaveResult> ShopSaveAsync
    (
        FactorHeaderModel Header,
        List<SaleDocumentArticleModel> Artikles,
        List<TrsDocumentArticleParamModel> TrsArtikles,
        PublicPaymentPartListModel paymentPartList,
        bool IsAllowZeroPrice,
        bool ReturnFactor,
        RENNOTIA.Valtelix.UI.Enums.TransferDocumentType RoundValue
    )
    {
        // Assigned only by the two error branches; the success path returns from inside the try.
        ShopSaveResult result;

        // Each save path below replaces this.
        var response = new ResultModel();

        foreach (var item in Artikles)
        {
            // A unit counts as missing when its code parses to 0 or less (unparsable gives the
            // default 0) while a name is present. Such rows get the code of the first unit with
            // that exact name, ordered by Code.
            if (item.UnitCode.ToLong(0) <= 0 && item.UnitName.IsNotEmpty())
            {
                // The name sits inside a SQL-style filter with single quotes doubled, so a unit
                // named O'Neil gives the filter  Where Name=N'O''Neil'.
                var unitList = await _mediator.Send(new GetAllUnitQuery()
                {
                    Filter = " Where Name=N'" + item.UnitName.Replace("'", "''") + "'",
                    Sort = "Code",
                    PageNo = 1
                });

                // With no match, UnitCode is left as it was.
                if (unitList.Data.RecordCount > 0)
                    item.UnitCode = unitList.Data.Result.First().Code;
            }
        }

        // Shop-invoice path: a positive POS system code or the POS module. The item and settlement
        // DTOs are built for both sub-cases.
        if (Header.PosSystemCode > 0 || LoginInfo.ActiveModule == ValtelixModule.POS)
        {
            List<ShopInvoiceItemParamDto> shopInvoiceItems = new List<ShopInvoiceItemParamDto>();
            foreach (var item in Artikles)
            {
                // Optional codes are normalised: a product code that is not positive becomes 0, a
                // property code that is not positive becomes null, and an ArticleBaseCode of 0 or
                // less becomes null.
                shopInvoiceItems.Add(new ShopInvoiceItemParamDto
                {
                    ProductId = item.ProductId,
                    ProductCode = item.ProductCode.ToLong(-1) > 0 ? item.ProductCode.Value : 0,
                    ProductPropertyCode = item.PropertyCode.ToLong(-1) > 0 ? item.PropertyCode : null,
                    UnitCode = item.UnitCode.ToLong(0),
                    ProductSerialNumber = item.ProductSerialNumber,
                    ProductExpireDate = item.ExpireDate,
                    ProductTrackingCode = item.TrackingCode,
                    ProductTrackingDate = item.TrackingDate,
                    Qty = item.Amount.ToDecimal(),
                    SumPrice = item.SumPrice.ToDecimal(),
                    Discount = item.Discount.ToDecimal(),
                    Tax = item.Tax.ToDecimal(),
                    Toll = item.Toll.ToDecimal(),
                    BaseCode = item.ArticleBaseCode > 0 ? item.ArticleBaseCode : null,
                });
            }

            List<ShopInvoiceSettlementItemParamDto> shopInvoiceSettlementItems = new List<ShopInvoiceSettlementItemParamDto>();
            // Each payment row becomes a settlement with its amount. POS-type rows also carry the
            // POS code (0 when BankCode is null) and the tracking code, and rows with TrsType 5
            // are marked as credit settlements.
            foreach (var item in TrsArtikles)
            {
                var trs_item = new ShopInvoiceSettlementItemParamDto
                {
                    Amount = item.Price.ToDecimal()
                };

                if (item.TrsType == (int)TrsType.Pos)
                {
                    trs_item.PosCode = item.BankCode ?? 0;
                    trs_item.TrackingCode = item.TrackingCode;
                }

                if (item.TrsType == 5)
                {
                    trs_item.Type = PosInvoiceSettlementType.Credit;
                }

                shopInvoiceSettlementItems.Add(trs_item);
            }

            // A positive POS code sends a POS invoice: DocumentTypeCode 2 makes it a draft, any
            // other code a paid one.
            if (Header.PosSystemCode > 0)
            {
                var result_pos = await _mediator.Send(new CreateShopInvoicePosCommand
                {
                    CorrespondentCode = Header.CustomerCode,
                    CorrespondentTel = Header.EtcTel,
                    CorrespondentTitle =Header.CustomerDesc,
                    Type= Header.DocumentTypeCode== 2 ? PosInvoiceType.Draft : PosInvoiceType.Paid,
                    Items = shopInvoiceItems,
                    Settlements = shopInvoiceSettlementItems
                });

                // Only the returned data, as a string, and the command message are kept; the
                // post-save steps read ReturnValue as the saved serial.
                response = new ResultModel
                {
                    ReturnValue = result_pos.Data.ToStringEmpty(),
                    FinalMessage = new List<string>() { result_pos.Message } 
                };
            }
            else
            {

                // An empty Persian date means now. Otherwise GetSystemDate converts it, and a null
                // conversion is covered again by the Date fallback below.
                var FactorDate = (Header.FactorDatePersian.IsEmpty()) ? DateTime.Now : Header.FactorDatePersian.GetSystemDate(null);

                // The time comes from the header or, if blank, from the resolved date. A rate of 0
                // or less is sent as null, and DocumentTypeParentCode is read through Value.
                var result_shop = await _mediator.Send(new CreateShopInvoiceCommand()
                {
                    CorrespondentCode = Header.CustomerCode,
                    CorrespondentTel = Header.EtcTel,
                    CorrespondentTitle =Header.CustomerDesc,
                    Date= FactorDate ?? DateTime.Now,
                    Time = (Header.FactorTime.IsEmpty()) ? FactorDate?.GetFullTime() : Header.FactorTime,
                    CurrencyRate =  (Header.CurrencyRate > 0) ? Header.CurrencyRate : null,
                    CurrencyTypeCode = Header.CurrencyCode,
                    ProductDeliveryAddress = Header.ProductDeliveryAddress,
                    Summary = Header.Summery,
                    StoreCode = Header.StoreCode,
                    Number = Header.FactorNumber,
                    ShopSystemCode = ShopSystemType.Shop,
                    DocumentTypeParentCode=(SaleDocumentTypeParent)Header.DocumentTypeParentCode.Value,
                    Items = shopInvoiceItems,
                    Settlements = shopInvoiceSettlementItems,
                });

                response = new ResultModel
                {
                    ReturnValue = result_shop.Data.ToStringEmpty(),
                    FinalMessage = new List<string>() { result_shop.Message }
                };
            }
        }

        // Covers the document save and all post-save work; an exception here becomes a general
        // error carrying the exception message.
        try
        {
            // trsDocumentArtikles stays empty when NumberingSave is set, so the document is then
            // inserted without payment rows.
            var trsDocumentArtikles = new List<TrsDocumentArtiklDto>();

            var anItems = new List<SaleDocumentArtiklDto>();

            // Document path: runs only when no positive POS code is set (ToLong(-1) turns null
            // into -1) and the POS module is not active.
            if (Header.PosSystemCode.ToLong(-1) <= 0 && LoginInfo.ActiveModule != ValtelixModule.POS)
            {
                // Done before any mapping, since the article mapping and the payment rows both
                // read Header.CurrencyCode.
                if (Header.CurrencyCode.ToLong(-1) <= 0)
                    Header.CurrencyCode = LoginInfo.BaseCurrencyCode;

                //این قسمت پاک نشود  
                var tran_Basic = await _saleServices.MappingFactorHeaderAsync(Header, (decimal)RoundValue);

                // Fills anItems from the UI articles using the header currency, rate and store.
                // Its result replaces response, so a mapping failure skips the insert and reaches
                // the error branch.
                response = await MappingFactorArtiklesAsync
                (
                    Artikles,
                    anItems,
                    Header.CurrencyCode.ToLong(-1),
                    Header.CurrencyRate,
                    Header.StoreCode
                );

                if (response.Result)
                {
                    tran_Basic.Details = anItems;

                    if (Header.NumberingSave.Not())
                    {
                        var TrsArtiklMapData = TrsArtikles.MappingModelList<PayReceiveArticleParamModel>();

                        // The document type decides the payment direction and supplies the
                        // subsidiary account used below.
                        var documentTypeParent = await _mediator.Send(new GetDocumentTypeQuery()
                        {
                            Code = Header.DocumentTypeCode.ToInt(-1)
                        });
                        
                        foreach (var item in TrsArtiklMapData)
                        {
                            item.CustomerCode = Header.CustomerCode.ToLong(-1);
                            item.CurrencyCode = Header.CurrencyCode;
                            item.CurrencyRate = Header.CurrencyRate;
                            
                            // Tafkik rows keep their type; others become Receive for a type with
                            // StateInOut.Out, and Pay otherwise.
                            if (item.TrsOperationType != TrsOperationType.Tafkik)
                            {
                                item.TrsOperationType = (documentTypeParent.Data.StateInOut == StateInOut.Out) ? TrsOperationType.Receive : TrsOperationType.Pay;
                            }

                            // Receive and Tafkik rows book the correspondent subsidiary account as
                            // destination (ToMoainCode), and Pay rows as source (FromMoainCode).
                            // Example: in an Out type, a cash row becomes Receive with ToMoainCode
                            // set.
                            if (item.TrsOperationType == TrsOperationType.Receive || item.TrsOperationType == TrsOperationType.Tafkik)
                                item.ToMoainCode = documentTypeParent.Data.CorrespondentSubsidiaryAccountCode;
                            else
                                item.FromMoainCode = documentTypeParent.Data.CorrespondentSubsidiaryAccountCode;

                            // A positive wallet code overrides the row's bank and currency with
                            // the wallet's, after the header currency was set above, so the wallet
                            // currency wins; TrsType becomes 1.
                            if (item.WalletCode.ToLong(-1) > 0)
                            {
                                var walletData = await _mediator.Send(new GetWalletQuery
                                {
                                    Code = item.WalletCode.Value
                                });

                                item.BankCode = walletData.Data.BankAccountCode;
                                item.CurrencyCode = walletData.Data.CurrencyTypeCode;
                                item.TrsType = 1;
                            }
                        }

                        trsDocumentArtikles = await _trsService.MappingTrsArtikles(TrsArtiklMapData);
                    }

                    // Inserts the header with details, payment rows and payment parts. The enum's
                    // numeric RoundValue is passed as a decimal here and to the header mapping,
                    // and ReturnValue is read below as the serial.
                    response = await _saleServices.DoInsertAnSanadAsync
                   (
                       tran_Basic,
                       trsDocumentArtikles,
                       paymentPartList,
                       IsAllowZeroPrice,
                       (decimal)RoundValue
                   );
                }
            }

            if (response.Result)
            {
                // For POS and Shop sale systems, the bank code of the first POS-type payment row
                // is stored under code_bank_shop. Any later card rows are ignored.
                if (Header.SaleSystemCode == (int)EnumManager.SaleSystem.POS || Header.SaleSystemCode == (int)EnumManager.SaleSystem.Shop)
                {
                    //فقط بانک مبنا را قفل میکنیم  
                    var lst_pay_debtor = TrsArtikles.Where(x => x.TrsType == (int)TrsType.Pos).ToList();

                    if (lst_pay_debtor.Count > 0)
                    {
                        "code_bank_shop".SetValue(lst_pay_debtor[0].BankCode.ToString(), true);
                    }
                }

                // Print settings are read per document type first. For DocumentTypeCode 7 and
                // language en, the keys are PrintAfterSave_7 and DefultreportPrintAfterSaveen_7.
                var result_print_after_save = await _mediator.Send(new GetKeyValueQuery
                {
                    Key = "PrintAfterSave_" + Header.DocumentTypeCode
                });

                var templateReportCode = await _mediator.Send(new GetKeyValueQuery
                {
                    Key = "DefultreportPrintAfterSave" + LoginInfo.Language + "_" + Header.DocumentTypeCode
                });
                
                // When the type-specific flag is empty, both the flag and the template are read
                // from the general keys. A type-specific template found above is then replaced.
                if (result_print_after_save.Data.IsEmpty())
                {
                    result_print_after_save = await _mediator.Send(new GetKeyValueQuery
                    {
                        Key = "PrintAfterSave"
                    });

                    templateReportCode = await _mediator.Send(new GetKeyValueQuery
                    {
                        Key = "DefultreportPrintAfterSave" + LoginInfo.Language
                    });
                }

                // Reloads the saved header by the serial in ReturnValue (-1 if it does not parse)
                // and the current fiscal year; it feeds the event payload and the result.
                var getFactorHeader = await _mediator.Send(new GetFactorHeaderQuery
                {
                    Serial=response.ReturnValue.ToLong(-1),
                    FiscalYear = (LoginInfo.CurrentYear.ToShort(-1))
                });

                // Only the company Name is used, in the event payload.
                var getCompanyInfo = await _mediator.Send(new GetCompanyInfoQuery
                {
                    LoadPicThumb = false,
                });
                
                var triggerType = UserTaskTriggerType.RecordInsert;

                // The trigger follows the saved document's parent type. Any other parent stays at
                // the generic RecordInsert, which sends no event.
                switch (getFactorHeader.Data.DocumentTypeParentCode.ToInt(-1))
                {

                    case (int)DocumentTypeParent.RequestForProduct:
                        triggerType = UserTaskTriggerType.RequestForProductRecordInsert;
                        break;

                    case (int)DocumentTypeParent.Proforma:
                        triggerType = UserTaskTriggerType.ProformaRecordInsert;
                        break;

                    case (int)DocumentTypeParent.Offer:
                        triggerType = UserTaskTriggerType.OfferRecordInsert;
                        break;

                    case (int)DocumentTypeParent.Sale:
                        triggerType = UserTaskTriggerType.SaleRecordInsert;
                        break;

                    case (int)DocumentTypeParent.BackFromSale:
                        triggerType = UserTaskTriggerType.BackFromSaleRecordInsert;
                        break;

                    default:
                        triggerType = UserTaskTriggerType.RecordInsert;
                        break;
                }

                if (triggerType != UserTaskTriggerType.RecordInsert)
                {

                    // Turns the correspondent balance into the AccountBalance text: 0 gives "0";
                    // otherwise the absolute value and base currency name, with a debtor label
                    // when positive and a creditor label when negative.
                    var balanceData = await _mediator.Send(new GetCorrespondentBalanceQuery
                    {
                        Code = getFactorHeader.Data.CorrespondentCode,
                    });

                    // A one-row model of named values for the user tasks. Amount rounds
                    // SumNetPrice to the currency's decimal count, so 1234.567 with 2 decimals
                    // becomes 1234.57 before ToNumber formats it.
                    List<Dictionary<string, object>> fee = new List<Dictionary<string, object>>();
                    fee.Add(new()
                    {
                        { "FiscalYear", getFactorHeader.Data.FiscalYear},
                        { "Serial", getFactorHeader.Data.Serial},
                        { "CorrespondentCode", getFactorHeader.Data.CorrespondentCode},
                        { "CorrespondentMobileNo", getFactorHeader.Data.CorrespondentTel},
                        { "CorrespondentName", getFactorHeader.Data.CorrespondentTitle},
                        { "Amount", Math.Round(getFactorHeader.Data.SumNetPrice,getFactorHeader.Data.CurrencyTypeDecimalCount).ToNumber(getFactorHeader.Data.CurrencyTypeDecimalCount)},
                        { "Summary", getFactorHeader.Data.Summary},
                        { "DocumentDateLocal", getFactorHeader.Data.DateLocal},
                        { "CurrentDateTime",DateTime.Now.GetSystemDate()},
                        { "AccountBalance", balanceData.Data== 0? "0" : $"{Math.Abs(balanceData.Data)} {LoginInfo.BaseCurrencyName} "+((balanceData.Data>0)? "بدهکار" : "بستانکار" )},
                        { "DocumentNumber", getFactorHeader.Data.Number},
                        { "CompanyName",getCompanyInfo.Data.Name},
                    });
                    // The command's result is not read, so the returned save result does not
                    // depend on the user tasks.
                    var callOuts = await _mediator.Send(new ExecuteOnEventUserTaskCommand
                    {
                        TriggerType = triggerType,
                        EventUserCode = LoginInfo.UserCode.ToInt(-1),
                        RobotModel = fee
                    });
                }
                
                // PrintAfterSave is true only for the exact value "1". PaidPrice sums the prices
                // of all payment rows passed in, while the other amounts come from the reloaded
                // header.
                return new ShopSaveResult
                {
                    Message = response.FinalMessage.Join("<br />"),
                    Code = getFactorHeader.Data.Serial,
                    FactorNumber = getFactorHeader.Data.Number,
                    PrintAfterSave = result_print_after_save.Data == "1",
                    CurrentYear = getFactorHeader.Data.FiscalYear,
                    FactorPrice = getFactorHeader.Data.SumPrice,
                    PaidPrice = TrsArtikles.Sum(x => x.Price).ToDecimal(),
                    SumNetPrice = getFactorHeader.Data.SumNetPrice,
                    DefaultReportId = templateReportCode.Data
                };
            }
            else
            {
                // Messages and descriptions are joined with HTML line breaks, only the first error
                // code is kept, and an empty ReturnValue becomes null Data.
                var apiError = new ErrorApiModel()
                {
                    Message = response.ErrorMessage.Join("<br />"),
                    Description = response.ErrorDescription.Join("<br />"),
                    ErrorCode = response.ErrorCode.Count > 0 ? response.ErrorCode[0].ToString() : string.Empty,
                    Data = response.ReturnValue.IsEmpty() ? null : response.ReturnValue
                };

                result = RaiseApplicationError<ShopSaveResult>(apiError);
            }


        }
        catch (Exception ex)
        {
            // The description carries the exception text, under the translated generic error
            // message.
            var apiError = new ErrorApiModel()
            {
                Message = _translate.ErrorPerformingOperation,
                Description = ex.Message,
                ErrorCode = GetErrorNumber(ex)
            };

            result = RaiseError<ShopSaveResult>(apiError);
        }

        return result;

    }

}
