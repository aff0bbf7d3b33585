/*
 * Saves a sale document built from UI rows and reports the outcome to the caller.
 * DoCheckAndSaveAsync first fills in missing unit codes by looking units up by name. It then takes
 * one of two save paths: a shop or POS path that builds invoice item and settlement DTOs and sends
 * a create command, or an accounting path that maps the header and rows, builds pay/receive
 * treasury rows and inserts the document. Both paths write their outcome into one shared
 * ResultModel, whose ReturnValue is later read back as the invoice serial. On success it reads
 * print settings, reloads the saved header, raises user-task events and returns a ShopSaveResult;
 * otherwise it returns an error result.
 */
using AutoMapper;
using Mapster;
using MediatR;
using Newtonsoft.Json;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.PayReceive.Queries;
using RENNOTIA.Valtelix.Application.Features.Treasury.Wallet.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.DocumentType.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Models.General;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Enums.WareHouse;
using RENNOTIA.Valtelix.UI.Extensions;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.UI.Services.v1;

/// <summary>
/// Every query and command in this method goes through _mediator, and every outcome is turned into
/// either a ShopSaveResult or an error result.
/// </summary>
public class SaleApi : BaseApi
{
    /// <summary>
    /// Each branch overwrites result, so its final state decides the outcome. If Result is true,
    /// the method reloads the header and returns success; if Result is false, it falls through to
    /// the application error at the end. RoundValue is passed to both header mapping and the
    /// insert.
    /// </summary>
    public async Task<ShopSaveResult> DoCheckAndSaveAsync(List<SaleDocumentArticleModel> Artikles, DocumentHeaderModel Header,
        List<TrsDocumentArticleParamModel> TrsArtikles, List<PaymentPartModel> paymentPartList, bool IsAllowZeroPrice, decimal RoundValue)
    {
        var result = new ResultModel();

        // A row gets a unit lookup only if its code is not positive and it has a name. The first
        // match, ordered by Code, wins. If nothing matches, the code stays as it was.
        foreach (var item in Artikles)
            if (item.UnitCode.ToLong() <= 0 && item.UnitName.IsNotEmpty())
            {
                // Single quotes in the name are doubled so the name stays inside the N'...'
                // literal, e.g. a'b becomes Where Name=N'a''b'.
                var tmp = await _mediator.Send(new GetAllUnitQuery
                {
                    Filter = $" Where Name=N'{item.UnitName.Replace("'", "''")}'",
                    Sort = "Code",
                    PageNo = 1
                });
                if (tmp.Data.RecordCount > 0) item.UnitCode = tmp.Data.Result.First().Code;
            }

        // The shop/POS path runs when a POS system code is set or the active module is Shop. The
        // accounting block inside the try below uses the opposite test, so a call normally follows
        // only one of the two save paths.
        if (Header.PosSystemCode > 0 || LoginInfo.ActiveModule is ValtelixModule.Shop)
        {
            //فروشگاهی
            var invoiceItem = new List<ShopInvoiceItemParamDto>();
            // Codes that are missing or not positive are normalised. ProductCode becomes 0,
            // PropertyCode and BaseCode become null, and an unparsable UnitCode becomes 0. Amounts
            // are converted to decimal.
            foreach (var artikle in Artikles)
                invoiceItem.Add(new ShopInvoiceItemParamDto
                {
                    ProductId = artikle.ProductId,
                    ProductCode = artikle.ProductCode.ToLong(-1) > 0 ? artikle.ProductCode.Value : 0,
                    ProductPropertyCode = artikle.PropertyCode.ToLong(-1) > 0 ? artikle.PropertyCode : null,
                    UnitCode = artikle.UnitCode.ToLong(0),
                    ProductSerialNumber = artikle.ProductSerialNumber,
                    ProductExpireDate = artikle.ExpireDate,
                    ProductTrackingCode = artikle.TrackingCode,
                    ProductTrackingDate = artikle.TrackingDate,
                    Qty = artikle.Amount.ToDecimal(),
                    SumPrice = artikle.SumPrice.ToDecimal(),
                    Discount = artikle.Discount.ToDecimal(),
                    Tax = artikle.Tax.ToDecimal(),
                    Toll = artikle.Toll.ToDecimal(),
                    BaseCode = artikle.ArticleBaseCode > 0 ? artikle.ArticleBaseCode : null
                });

            var settlementItem = new List<ShopInvoiceSettlementItemParamDto>();
            // Every treasury row becomes a settlement with its Price as Amount. Type 1 rows also
            // carry a POS code, taken from BankCode with 0 when null, plus a tracking code. Type 5
            // rows are marked as cash box. All other types carry only the amount.
            foreach (var trsArtikle in TrsArtikles)
            {
                var item = new ShopInvoiceSettlementItemParamDto
                {
                    Amount = trsArtikle.Price.ToDecimal()
                };

                if (trsArtikle.TrsType == 1)
                {
                    item.PosCode = trsArtikle.BankCode ?? 0;
                    item.TrackingCode = trsArtikle.TrackingCode;
                }

                if (trsArtikle.TrsType == 5) item.Type = PosInvoiceSettlementType.CashBox;

                settlementItem.Add(item);
            }

            // A positive POS system code sends the POS create command. Document type code 2 makes
            // it an Out invoice; any other code makes it a Factor.
            if (Header.PosSystemCode > 0)
            {
                var createResult = await _mediator.Send(new CreateShopInvoicePosCommand
                {
                    CorrespondentCode = Header.CustomerCode,
                    CorrespondentTel = Header.EtcTel,
                    CorrespondentTitle = Header.CustomerDesc,
                    Items = invoiceItem,
                    Settlements = settlementItem,
                    Type = Header.DocumentTypeCode == 2 ? PosInvoiceType.Out : PosInvoiceType.Factor
                });

                // The created value is stored as text in ReturnValue, so the success branch can
                // read it back as the serial.
                result = new ResultModel
                {
                    ReturnValue = createResult.Data.ToStringEmpty(),
                    FinalMessage = new List<string>
                    {
                        createResult.Message
                    }
                };
            }
            else
            {
                // An empty Persian date falls back to now. If the conversion returns null, Date
                // also falls back to now. When FactorTime is empty, Time is taken from the
                // resolved date.
                var dateDto = Header.FactorDatePersian.IsEmpty() ? DateTime.Now : Header.FactorDatePersian.GetSystemDate();
                // CurrencyRate is sent only when it is positive, and null otherwise. The header's
                // parent type code is cast straight to SaleDocumentTypeParent.
                var createResult = await _mediator.Send(new CreateShopInvoiceCommand
                {
                    CorrespondentCode = Header.CustomerCode,
                    CorrespondentTel = Header.EtcTel,
                    CorrespondentTitle = Header.CustomerDesc,
                    Date = dateDto ?? DateTime.Now,
                    Time = Header.FactorTime.IsEmpty() ? dateDto?.GetFullTime() : Header.FactorTime,
                    CurrencyRate = Header.CurrencyRate > 0 ? Header.CurrencyRate : null,
                    CurrencyTypeCode = Header.CurrencyCode,
                    ProductDeliveryAddress = Header.ProductDeliveryAddress,
                    Summary = Header.Summery,
                    StoreCode = Header.StoreCode,
                    Number = Header.FactorNumber,
                    ShopSystemCode = ShopSystemType.Shop,
                    DocumentTypeParentCode = (SaleDocumentTypeParent)Header.DocumentTypeParentCode!.Value,
                    Items = invoiceItem,
                    Settlements = settlementItem
                });

                result = new ResultModel
                {
                    ReturnValue = createResult.Data.ToStringEmpty(),
                    FinalMessage = new List<string>
                    {
                        createResult.Message
                    }
                };
            }
        }

        try
        {
            // These lists stay empty on the shop path. trsArticles also stays empty when
            // NumberingSave is set, so the insert then receives no treasury rows.
            var trsArticles = new List<TrsDocumentArtiklDto>();
            var details = new List<SaleDocumentArtiklDto>();

            if (Header.PosSystemCode.ToLong(-1) <= 0 && LoginInfo.ActiveModule is not ValtelixModule.Shop)
            {
                // A missing or non-positive currency falls back to the login's base currency
                // before mapping, so both the header and the rows use it.
                if (Header.CurrencyCode.ToLong(-1) <= 0)
                    Header.CurrencyCode = LoginInfo.BaseCurrencyCode;

                var dto = await _saleServices.MappingFactorHeaderAsync(Header, (decimal)RoundValue);
                // This replaces result with the row-mapping outcome and fills details. If mapping
                // fails, nothing is inserted and the method goes on to the error return.
                result = await MappingFactorArtiklesAsync(Artikles, details, Header.CurrencyCode.ToLong(-1), Header.CurrencyRate);
                if (result.Result)
                {
                    dto.Details = details;

                    //چک نحوه ثبت حواله و حسابداری
                    if (Header.NumberingSave.Not())
                    {
                        //ثبت اسناد رسید و پرداخت
                        var tmpTrsArtikles = TrsArtikles.MappingModelList<PayReceiveArticleParamModel>();
                        // The document type supplies the in/out direction and the subsidiary
                        // account used for every treasury row below.
                        var me = await _mediator.Send(new GetDocumentTypeQuery
                        {
                            Code = Header.DocumentTypeCode.ToInt(-1)
                        });
                        foreach (var tmp in tmpTrsArtikles)
                        {
                            tmp.CustomerCode = Header.CustomerCode.ToLong(-1);
                            tmp.CurrencyCode = Header.CurrencyCode;
                            tmp.CurrencyRate = Header.CurrencyRate;
                            // Rows already marked PartBackAction keep that type. Otherwise an Out
                            // document type turns a row into Receive, and any other direction
                            // turns it into Pay.
                            if (tmp.TrsOperationType != TrsOperationType.PartBackAction)
                                tmp.TrsOperationType = me.Data.StateInOut == DocumentType.StateInOut.Out
                                    ? TrsOperationType.Receive
                                    : TrsOperationType.Pay;

                            // The document's subsidiary account goes on the destination side for
                            // Receive and PartBackAction rows, and on the source side for Pay
                            // rows.
                            if (tmp.TrsOperationType == TrsOperationType.Receive ||
                                tmp.TrsOperationType == TrsOperationType.PartBackAction)
                                tmp.ToMoainCode = me.Data.CorrespondentSubsidiaryAccountCode;
                            else
                                tmp.FromMoainCode = me.Data.CorrespondentSubsidiaryAccountCode;

                            // A positive wallet code overrides the header currency and the bank
                            // with the wallet's own values, and forces the row to type 1.
                            if (tmp.WalletCode.ToLong(-1) > 0)
                            {
                                var walletInfo = await _mediator.Send(new GetWalletQuery
                                {
                                    Code = tmp.WalletCode.Value
                                });
                                tmp.BankCode = walletInfo.Data.BankAccountCode;
                                tmp.CurrencyCode = walletInfo.Data.CurrencyTypeCode;
                                tmp.TrsType = 1;
                            }
                        }

                        trsArticles = await _trsService.MappingTrsArtikles(tmpTrsArtikles);
                    }

                    //ذخیره سند حسابداری
                    var res = await _saleServices.DoInsertAnSanadAsync(dto, trsArticles, paymentPartList, IsAllowZeroPrice, (decimal)RoundValue);
                    // The insert outcome replaces result. Its ReturnValue is what the success
                    // branch treats as the saved serial.
                    result = res;
                }
            }

            if (result.Result)
            {
                // For POS and Shop sale systems, the bank code of the first type 1 treasury row is
                // stored in the code_bank_shop cookie.
                if (Header.SaleSystemCode == EnumManager.SaleSystem.POS.ToInt(-1)
                    || Header.SaleSystemCode == EnumManager.SaleSystem.Shop.ToInt(-1))
                {
                    var cbxs = TrsArtikles.Where(x => x.TrsType == 1).ToList();
                    if (cbxs.Count > 0)
                        CookieManager.SetValue("code_bank_shop", cbxs[0].BankCode.ToString(), true, null);
                }

                //دریافت منوی چاپ عادی یا گرافیکی
                var printType = await _mediator.Send(new GetKeyValueQuery
                {
                    Key = $"PrintAfterSave_{Header.DocumentTypeCode}"
                });

                var myDefultreport = await _mediator.Send(new GetKeyValueQuery
                {
                    Key = $"DefultreportPrintAfterSave{LoginInfo.Language}_{Header.DocumentTypeCode}"
                });

                // If the document type has no print setting, both the print flag and the default
                // report are replaced by the global keys, even if a type-specific report exists.
                if (printType.Data.IsEmpty())
                {
                    printType = await _mediator.Send(new GetKeyValueQuery
                    {
                        Key = "PrintAfterSave"
                    });
                    myDefultreport = await _mediator.Send(new GetKeyValueQuery
                    {
                        Key = $"DefultreportPrintAfterSave{LoginInfo.Language}"
                    });
                }

                //ارسال پیامک جزئیات فاکتور
                var facotrHeaderDto = await _mediator.Send(new GetFactorHeaderQuery
                {
                    Serial = result.ReturnValue.ToLong(-1),
                    FiscalYear = LoginInfo.CurrentYear.ToShort(-1)
                });

                var companyInfoDto = await _mediator.Send(new RENNOTIA.Valtelix.Application.Features.General.CompanyInfo.Queries.GetCompanyInfoQuery
                {
                    LoadPicThumb = false
                });

                // End serves as the "no event" marker. Parent types not listed in the switch keep
                // it, so no user task runs for them.
                var executeTaskLn = UserTaskTriggerType.End;

                switch (facotrHeaderDto.Data.DocumentTypeParentCode.ToInt(-1))
                {
                    case (int)SaleDocumentTypeParent.FactorOut:
                        executeTaskLn = UserTaskTriggerType.Out;
                        break;
                    case (int)SaleDocumentTypeParent.FactorIn:
                        executeTaskLn = UserTaskTriggerType.In;
                        break;
                    case (int)SaleDocumentTypeParent.Refuse:
                        executeTaskLn = UserTaskTriggerType.RefuseOut;
                        break;
                    case (int)SaleDocumentTypeParent.RefuseIn:
                        executeTaskLn = UserTaskTriggerType.RefuseIn;
                        break;
                    case (int)SaleDocumentTypeParent.Inventory:
                        executeTaskLn = UserTaskTriggerType.Inventory;
                        break;
                }

                if (executeTaskLn != UserTaskTriggerType.End)
                {
                    // The balance is fetched only when an event will run, since it is used only in
                    // the task parameters.
                    var balance = await _mediator.Send(new GetCorrespondentBalanceQuery
                    {
                        Code = facotrHeaderDto.Data.CorrespondentCode
                    });
                    var robotParam = new List<Dictionary<string, object>>
                    {
                        new()
                        {
                            { "FiscalYear", facotrHeaderDto.Data.FiscalYear },
                            { "Serial", facotrHeaderDto.Data.Serial },
                            { "CorrespondentCode", facotrHeaderDto.Data.CorrespondentCode },
                            { "CorrespondentMobileNo", facotrHeaderDto.Data.CorrespondentTel },
                            { "CorrespondentName", facotrHeaderDto.Data.CorrespondentTitle },
                            { "Amount", Math.Round(facotrHeaderDto.Data.SumNetPrice, facotrHeaderDto.Data.CurrencyTypeDecimalCount).ToNumber(facotrHeaderDto.Data.CurrencyTypeDecimalCount) },
                            { "Summary", facotrHeaderDto.Data.Summary },
                            { "DocumentDateLocal", facotrHeaderDto.Data.DateLocal },
                            { "CurrentDateTime", DateTime.Now.GetSystemDate() },
                            {
                                "AccountBalance",
                                balance.Data == 0
                                    ? "0"
                                    : Math.Abs(balance.Data) + " " + LoginInfo.BaseCurrencyName + " " +
                                      (balance.Data > 0 ? "بدهکار" : "بستانکار")
                            },
                            { "DocumentNumber", facotrHeaderDto.Data.Number },
                            { "CompanyName", companyInfoDto.Data.Name }
                        }
                    };

                    await _mediator.Send(new ExecuteOnEventUserTaskCommand
                    {
                        TriggerType = executeTaskLn,
                        EventUserCode = LoginInfo.UserCode.ToInt(-1),
                        RobotModel = robotParam
                    });
                }

                // Messages are joined with <br />. PrintAfterSave is true only when the stored
                // value is exactly "1". PaidPrice sums every treasury row's Price, whatever its
                // type.
                return new ShopSaveResult
                {
                    Message = result.FinalMessage.Join("<br />"),
                    Code = facotrHeaderDto.Data.Serial,
                    FactorNumber = facotrHeaderDto.Data.Number,
                    PrintAfterSave = printType.Data == "1",
                    CurrentYear = facotrHeaderDto.Data.FiscalYear,
                    FactorPrice = facotrHeaderDto.Data.SumPrice,
                    PaidPrice = TrsArtikles.Sum(x => x.Price).ToDecimal(),
                    SumNetPrice = facotrHeaderDto.Data.SumNetPrice,
                    DefaultReportId = myDefultreport.Data
                };
            }
        }
        catch (Exception e)
        {
            // Any exception in the try block, including one from the print, event or header
            // lookups after a successful save, is reported as a general error with the exception
            // message and a derived error number.
            ErrorApiModel errorApiModel = new()
            {
                Message = _translate.ErrorPerformingOperation,
                Description = e.Message,
                ErrorCode = GetErrorNumber(e)
            };

            return RaiseError<ShopSaveResult>(errorApiModel);
        }

        // This is reached when result.Result is false. It uses the first error code or an empty
        // string, and returns ReturnValue as Data only when it is not empty.
        return RaiseApplicationError<ShopSaveResult>(new ErrorApiModel
        {
            Message = result.ErrorMessage.Join("<br />"),
            Description = result.ErrorDescription.Join("<br />"),
            ErrorCode = result.ErrorCode.Count > 0 ? result.ErrorCode[0].ToString() : string.Empty,
            Data = result.ReturnValue.IsEmpty() ? null : result.ReturnValue
        });
    }
}
