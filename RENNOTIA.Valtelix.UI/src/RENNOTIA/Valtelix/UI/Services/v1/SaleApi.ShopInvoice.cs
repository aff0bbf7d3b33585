/*
 * Saves a shop sale by sending a chain of mediator requests. It fixes each article's unit code,
 * gets a new invoice code, and fills that result's item and settlement lists. It asks inventory
 * management for a receipt document and throws a ValidationRulesException if that reports
 * DocError. When the header names a voucher, it creates or loads that voucher and posts the
 * payment articles to it. It then creates the sale invoice, deletes the inventory document,
 * records the settlement, and turns the returned title-raising rows into treasury articles. The
 * steps share the resultInvoiceCode object, filled early and read later, and the inventory
 * DocCode, which ties the invoice header to the later delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Common;
using RENNOTIA.Valtelix.Application.DTOs.Other.Report.ReportProc;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter.Settings;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Settings;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Features.Sale.Report.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Settings.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.WayOfPayment.Queries;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseInvoice.Queries;
using RENNOTIA.Valtelix.UI.Areas.AnnualAccounting.Models;
using RENNOTIA.Valtelix.UI.Components.AccountReceivable.Models;
using RENNOTIA.Valtelix.UI.Components.PayReceive.Models;
using RENNOTIA.Valtelix.UI.Components.Sales.Models;
using RENNOTIA.Valtelix.UI.Components.Sales.ShopInvoice.Models;
using RENNOTIA.Valtelix.UI.Components.Warehouse.Models;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Models.Area.AnnualAccounting.Models;
using RENNOTIA.Valtelix.UI.Models.Sales;
using RENNOTIA.Valtelix.UI.Services.Base;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Utils.AnnualAccountingManager;
using RENNOTIA.Valtelix.UI.Utils.EnumManager;
using RENNOTIA.Shared.Common.Dto;
using RENNOTIA.Shared.Common.Enums.Tafsil;
using RENNOTIA.Shared.Common.Utils.CurrencyExtensions;
using RENNOTIA.Shared.Kernel.Exceptions;
using Utils;
using Utils.DateTimeExtensions;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public partial class SaleApi : BaseApi
{
    /// <summary>
    /// Header and the Artikles items are changed in place (UnitCode, CatalogVoucherHeaderCode,
    /// HasPOSTMinus), so the caller sees those changes after the call. The new invoice header code
    /// comes back both in ResultModel.Message and in ShopInvoiceHeaderCode, and the treasury rows
    /// built from the settlement response come back in ShopInvoiceTrsArticles.
    /// </summary>
    public async Task<ShopSaveResult> SaveShopInvoice(SaleDocumentHeaderParamModel Header,
        List<SaleDocumentArticleModel> Artikles, List<TrsDocumentArticleParamModel> TrsArtikles,
        bool? IsAllowZeroPrice = null, long RoundValue = 1,
        List<PaymentPartDetailModel> paymentPartList=null)
    {
        // Only Message is set on this result, at the end, to the new header code.
        ResultModel Result = new ResultModel();
        foreach (var item in Artikles)
        {
            // The article's UnitCode is replaced with the code of the first unit GetUnitQuery
            // returns; if the query returns no unit, First() throws InvalidOperationException
            // before anything is sent.
            var unit = await _mediator.Send(new GetUnitQuery {  Code = item.UnitCode});
            item.UnitCode=unit.Data.Result.First().Code;
        }
        #region تراکنش فروشگاه

        // Sent with empty item and settlement lists to get a new invoice code. Every item and
        // settlement row below takes Data.NextCode.First() as its Code (and items also as SN), so
        // all rows share one code. The rows are added to the lists on the returned Result, which
        // later commands read.
        var resultInvoiceCode = await _mediator.Send(new ManageShopInvoiceCommand
        {
            ShopInvoiceItem = new List<ShopInvoiceItemParamDto>(),
            ShopInvoiceSettlementItem = new List<ShopInvoiceSettlementItemParamDto>()
        });
        // Price type used for sellType when WayOfPayment is not 2; the assignment inside the loop
        // also sets POS.
        DocumentCreationFactory.DeviceType tipNerkh = DocumentCreationFactory.DeviceType.POS;
        foreach (var item in Artikles)
        {
            if (item.IsEstimate == false)
            {
                tipNerkh = DocumentCreationFactory.DeviceType.POS;
            }

            // Total is Cnt × Price, e.g. 3 × 12,000 = 36,000. StorePrice uses StoreBuyPrice when
            // it is above zero and BuyPrice otherwise. MeghdarCSV is null unless
            // ArticleProductQuantity is positive, and the IsEstimate flag becomes 1 or 0.
            resultInvoiceCode.Data.Result.ShopInvoiceItem.Add(new ShopInvoiceItemParamDto
            {
                ArticleCode = item.ArticleCode,
                Code = resultInvoiceCode.Data.NextCode.First().ToString(),
                UnitCode = item.UnitCode,
                Defference = item.DifferncePrice,
                Price = item.Price,
                CategoryCode = item.CategoryCode,
                CategoryName = item.CategoryName,
                Cnt = item.Cnt,
                CreditCntApproved = item.CreditCntApproved,
                CreditPriceApproved = item.CreditPriceApproved,
                CreditType = (int)item.CreditType,
                DisSurCodeDesc = item.Description,
                DisSurCodeType = item.DiscountType,
                DisSurCodeValue = item.Discount,
                IsCreditPriceApproved = item.IsCreditPriceApproved.ToBool(),
                IsEstimate = item.IsEstimate.ToBool() ? 1 : 0,
                RCode = item.RCode,
                Rd = item.Description,
                SaleDescription = item.SaleDescription,
                Sh = @Header.SaleDocumentHeaderCode,
                SN = resultInvoiceCode.Data.NextCode.First().ToString(),
                Sr = item.Sr,
                Store = Header.StoreCode,
                StorePrice = item.StoreBuyPrice > 0 ? item.StoreBuyPrice : item.BuyPrice,
                StoreState = (int)item.StoreState,
                SumSurValueItem = item.Surplus,
                Total = item.Cnt * item.Price,
                MeghdarCSV =item.ArticleProductQuantity > 0 ? item.ArticleProductQuantity : null,
                MID = item.ArticleManualId
            });
        }

        // WayOfPayment 2 gives Credit; any other value gives tipNerkh.
        DocumentCreationFactory.DeviceType sellType = DocumentCreationFactory.DeviceType.None;
        if (Header.WayOfPayment == 2)
        {
            sellType = DocumentCreationFactory.DeviceType.Credit;
        }
        else
        {
            sellType = tipNerkh;
        }
        // Inputs to the inventory-management query. DocDate is parsed from the header's date title
        // and DocCode is the header's store receipt code. The result dictionary is read for
        // "DocError" here and for "DocCode" when the invoice is built and when the inventory
        // document is deleted.
        var parameters = new Dictionary<string, object>
        {
            {"IsCheckLogical", true},
            {"AllowNegativeInventory", false},
            {"OrganizationType", 2}, //2-کارفرما 3-پیمانکار
            {"DocDate", Header.SaleDocumentHeaderDateTitle.ToDateTime()},
            {"SourceCode", "-1"},
            {"DocType", "1"}, //رسید تحویل/رسید مرجوعی
            {"DocCode", Header.StoreReceiveReciptDocCode},
            {"Tip", sellType},
            {"TypeReceipt", 0},
            {"Id",-1 },
            {
                "UserSecurityCtrlDto",
                new UserSecurityCtrlDto
                {
                    UserId = 1,
                    BranchCode = 1
                }
            }
        };

        var dictinoaryInveneryManagment = await _mediator.Send(new GetInventoryManagementQuery
        {
            Parameters = parameters
        });
        // Stays 0 and becomes StoreReceiveReciptDocCode on the new invoice header.
        long emptyineNewDoc = 0;
        // A DocError above zero stops the save here with its text as the message; the voucher,
        // invoice and settlement steps below do not run.
        if (dictinoaryInveneryManagment.Data.Result["DocError"].ToLong() > 0)
        {
            throw new ValidationRulesException(dictinoaryInveneryManagment.Data.Result["DocError"].ToString());
        }

        // Not awaited: reading .Result below blocks until it completes. If no setting row comes
        // back, FirstOrDefault gives null and the property access throws. A null
        // IsCashLevel1EqualGiroLevel1 makes .Value throw InvalidOperationException.
        var financialSetting = _mediator.Send(new GetFinancialSettingWareHouseQuery());

        // Document type name passed to both CreatePaySettelmentDocModel calls.
        string manaeyGeree = "";
        if (financialSetting.Result.Data.Result.FirstOrDefault().IsCashLevel1EqualGiroLevel1.Value)
        {
            manaeyGeree = "GiroLevel1";
        }
        else
        {
            manaeyGeree = "CashLevel1";
        }

        // Starts empty and is used as is when a new voucher is created; it is then replaced by the
        // voucher loaded by its code.
        AnDocument ShopInvoicePayBlance = new AnDocument();
        List<SaleDocumentArtiklDto> DocumentsArticles = new List<SaleDocumentArtiklDto>();
        // Each payment row produces a settlement item for the invoice and a SaleDocumentArtiklDto
        // with its tafsil info for the voucher. An empty bank, store or POS id becomes "-1" in the
        // settlement item. In the voucher article only BankCode and StoreCode get that default;
        // PosID is copied as is.
        foreach (TrsDocumentArticleParamModel item in TrsArtikles)
        {
            resultInvoiceCode.Data.Result.ShopInvoiceSettlementItem.Add(new ShopInvoiceSettlementItemParamDto
            {
                Gid = item.PayReceiveCode,
                Code = resultInvoiceCode.Data.NextCode.First().ToString(),
                BankTitle = item.BankCode.IsEmpty() ? "-1" : item.BankCode,
                Bid = item.CashDeskCode,
                Dsc = item.Description,
                Sc = item.StoreCode.IsEmpty() ? "-1" : item.StoreCode,
                PosTId = item.PosID.IsEmpty() ? "-1" : item.PosID,
                Val = item.Price,
                Sr = item.Sr
            });
            DocumentsArticles.Add(new SaleDocumentArtiklDto
            {
                Code = item.PayReceiveCode,
                BankCode = item.BankCode.IsEmpty() ? "-1" : item.BankCode,
                CashDeskCode = item.CashDeskCode,
                Description = item.Description,
                PosID = item.PosID,
                Sr = item.Sr,
                StoreCode = item.StoreCode.IsEmpty() ? "-1" : item.StoreCode,
                Sd = item.Sd,
                Tr = item.Tr,
                Bl = item.Bl,
                __RC = item.__RC,
                InfoArticles = item.AccountInfoArticles
                    .Select(p => new AccountInfoArtikleDto
                    {
                        TafsilCode = p.TafsilCode,
                        TafsilName = p.TafsilName,
                        Id = p.Id,
                        TafsilGroupCode = p.TafsilGroupCode,
                        Cd = p.Cd,
                        BranchCode = p.BranchCode,
                        TafsilTypeEnum = p.TafsilTypeEnum,
                        DocumentStateTypeEnum = p.DocumentStateTypeEnum,
                        IsPermanent = p.IsPermanent
                    }).ToList()
            });
        }

        // Voucher work happens only when the header carries a voucher code; "-1" means a new
        // voucher is created first.
        if (Header.CatalogVoucherHeaderCode.IsNotEmpty())
        {
            if (Header.CatalogVoucherHeaderCode == "-1")
            {
                // The new voucher is created with no articles and HeaderId -1. Its code is written
                // back into Header, so the load below and the caller both use the new code.
                var resultPayBlance = await _mediator.Send(new CreatePaySettelmentDocModel(1)
                {
                    AnDocument = ShopInvoicePayBlance,
                    TrsDocumentArticle = new List<TrsDocumentArticleParamModel>(),
                    HeaderId = -1,
                    DocumentType = manaeyGeree.IsEmpty() ? "GiroLevel1" : manaeyGeree,
                    IsRelatedDocument = true,
                    SaveAndSignAutomatic = true
                });
                Header.CatalogVoucherHeaderCode = resultPayBlance.Data.NextCode.First().ToString();
            }

            // The result is cast with as; if it is not an AnDocument, ShopInvoicePayBlance becomes
            // null and the Find calls below throw NullReferenceException.
            ShopInvoicePayBlance = await _mediator.Send(new GetAnDocumentQuery
            {
                Id = Header.CatalogVoucherHeaderCode.ToLong(1)
            }) as AnDocument;
            // The first article whose FlowDescription contains "_RL" is renamed to "_RF". "_RF"
            // still contains "_R", so the renamed article can be the one the next search finds.
            var findArticle =
                ShopInvoicePayBlance.DetailAccountArticleDto.Find(p => p.FlowDescription.Contains("_RL"));
            if (findArticle is not null)
            {
                findArticle.FlowDescription = findArticle.FlowDescription.Replace("_RL", "_RF");
            }

            var mainArticle = ShopInvoicePayBlance.DetailAccountArticleDto.Find(p => p.FlowDescription.Contains("_R"));
            // If an article with "_OR" and one of these three numbers exists, it takes over the
            // FlowDescription and OrderID of the first "_R" article. When no "_R" article exists,
            // mainArticle is null and those assignments throw.
            var mainArticleOrderID = ShopInvoicePayBlance.DetailAccountArticleDto.Find(p =>
                p.FlowDescription.Contains("_OR") && (p.FlowDescription.Contains("307") ||
                                                      p.FlowDescription.Contains("308") ||
                                                      p.FlowDescription.Contains("309"))
            );
            if (mainArticleOrderID is not null)
            {
                mainArticleOrderID.FlowDescription = mainArticle.FlowDescription;
                mainArticleOrderID.OrderID = mainArticle.OrderID;
            }

            // Posts the payment articles into the voucher named by the header code, with
            // useTransaction set to false. This is unlike the creation call above, which passes
            // only the count argument.
            var resultTitle = await _mediator.Send(new CreatePaySettelmentDocModel(1,useTransaction: false)
            {
                AnDocument = ShopInvoicePayBlance,
                TrsDocumentArticle = DocumentsArticles,
                HeaderId = Header.CatalogVoucherHeaderCode.ToLong(),
                DocumentType = manaeyGeree,
                SaveAndSignAutomatic = true
            });
        }

        // Chosen like sellType: WayOfPayment 2 gives Credit; any other value gives
        // DispensingTerminal.
        SaleDocumentHeaderReciptTypeEnum typeRecipt = 0;
        if (Header.WayOfPayment == 2)
        {
            typeRecipt = SaleDocumentHeaderReciptTypeEnum.Credit;
        }
        else
        {
            typeRecipt =SaleDocumentHeaderReciptTypeEnum.DispensingTerminal;
        }
        
        // The first payment row with PayReceiveCode "13" sets HasPOSTMinus to 1 and ends the loop;
        // with no such row the header keeps its incoming value.
        foreach (var item in TrsArtikles)
        {
            if (item.PayReceiveCode == "13")
            {
                Header.HasPOSTMinus = 1;
                break;
            }
        }
        // Most fields are copied from Header. IsDiscountTotalValuePercent becomes 1 for true and 2
        // for false or null. TransferDrugsNo is the inventory DocCode, and the state starts as
        // Unconfirmed. The articles are the items built above, and RoundValue goes through
        // ToInt(1) into RoundingTypeEnum.
        var resultInvoice = await _mediator.Send(new CreateNewInvoiceCommand
        {
            Header = new SaleDocumentHeaderParamModel
            {
                AccountReceivableDocumentCode = Header.AccountReceivableDocumentCode,
                AgentCode = Header.AgentCode,
                ExitTime = Header.ExitTime,
                FlagCode = Header.FlagCode,
                GiftApproved = Header.GiftApproved,
                GiftApprovedConfirmed = Header.GiftApprovedConfirmed,
                GiftApprovedIsmall4 = Header.GiftApprovedIsmall4,
                GiftValueSup =  Header.GiftValueSup , //مبلغ کل تخفیف
                GiftValue =  Header.GiftValue ,
                IsDiscountTotalValuePercent = Header.IsDiscountTotalValuePercent == true ? 1 : 2,
                IsFeeAcceptableAdjustmentPercent = Header.IsFeeAcceptableAdjustmentPercent,
                IsFeeChargeCompanyPercent = Header.IsFeeChargeCompanyPercent,
                MessageStatusCode = Header.MessageStatusCode,
                SupportCode = Header.SupportCode,
                VoucherCode = Header.VoucherCode,
                PaymentPart = Header.PaymentPart,
                SaleDocumentHeaderBranchCode = Header.SaleDocumentHeaderBranchCode,
                SaleDocumentHeaderCode = Header.SaleDocumentHeaderCode,
                SaleDocumentHeaderCompleteType = Header.SaleDocumentHeaderCompleteType,
                SaleDocumentHeaderDateTitle = Header.SaleDocumentHeaderDateTitle,
                SaleDocumentHeaderDiaryValue = 0,
                SaleDocumentHeaderDiscountDesc = Header.SaleDocumentHeaderDiscountDesc,
                SaleDocumentHeaderDiscountFactorType = Header.SaleDocumentHeaderDiscountFactorType,
                SaleDocumentHeaderDiscountValue = Header.SaleDocumentHeaderDiscountValue,
                SaleDocumentHeaderFactorTypeEnum = Header.SaleDocumentHeaderFactorTypeEnum,
                SaleDocumentHeaderProjectCode = Header.SaleDocumentHeaderProjectCode,
                SaleDocumentHeaderReciptType = (int)typeRecipt,
                SaleDocumentHeaderTime = Header.SaleDocumentHeaderTime,
                SaleDocumentHeaderVatValue = Header.SaleDocumentHeaderVatValue,
                StoreReceiveReciptDocCode = emptyineNewDoc,
                TransferDrugsDate = Header.SaleDocumentHeaderDateTitle,
                TransferDrugsNo = dictinoaryInveneryManagment.Data.Result["DocCode"].ToString(),
                SurplusFactorCode = Header.SurplusFactorCode,
                UrbanAreaCode = Header.UrbanAreaCode,
                UserCode = Header.UserCode,
                WayOfPayment =  Header.WayOfPayment,
                Type =1,
                HasPOSTMinus = Header.HasPOSTMinus,
                SaleDocumentStateEnum = SaleDocumentStateEnum.Unconfirmed
            },
            articles = resultInvoiceCode.Data.Result.ShopInvoiceItem,
            IsAllowZeroPrice = IsAllowZeroPrice,
            RoundingTypeEnum = RoundValue.ToInt(1) ,
            paymentPartList = paymentPartList
        });
        
        // Identifies the same inventory document the query returned, this time with SourceCode
        // "3", for the delete request below.
        var newParameters = new Dictionary<string, object>
        {
            {"IsCheckLogical", true},
            {"AllowNegativeInventory", false},
            {"SourceCode", "3"},
            {"DocCode", dictinoaryInveneryManagment.Data.Result["DocCode"]}, //Get from callback response
            {
                "UserSecurityCtrlDto",
                new UserSecurityCtrlDto
                {
                    UserId = 1,
                    BranchCode = 1
                }
            }
        };
        // Runs only after CreateNewInvoiceCommand has returned, so the invoice header already
        // holds this document's code in TransferDrugsNo when the document is deleted.
        var response = await _mediator.Send(new DeleteInventoryManagementCommand
        {
            DocCode = dictinoaryInveneryManagment.Data.Result["DocCode"].ToLong(),
            Parameters = newParameters,
            DocType = 1
        });

        // Sends the settlement rows built from TrsArtikles against the new invoice's HeaderCode
        // with Cash = 1. The response's ShopTitleRaisingList drives the loop below.
        var resultSettlement = await _mediator.Send(new ManageShopInvoiceCommand
        {
            Cash = 1,
            HeaderCode = resultInvoice.Data.Result.HeaderCode,
            ShopInvoiceItem = new List<ShopInvoiceItemParamDto>(),
            ShopInvoiceSettlementItem = resultInvoiceCode.Data.Result.ShopInvoiceSettlementItem
        });

        ResultModel<List<TrsDocumentArticleParamModel>> trsDocumentArticleList = new ResultModel<List<TrsDocumentArticleParamModel>>();
        foreach (var item in resultSettlement.Data.Result.ShopTitleRaisingList)
        {
            // Looks up the payment type's account info by PayReceiveCode. Its TransactionType sets
            // the article sign and each tafsil's state: TransactionType 1 gives __RC -1, and any
            // other value gives 1.
            var getType =  await _mediator.Send(new GetDocumentTypeAccountInfoQuery(1)
            {
                Id =  item.PayReceiveCode.ToLong(1)
            });
            // A SanadCode of 0 leaves CatalogVoucherHeaderCode null; any other value is its text,
            // e.g. 5120 gives "5120".
            TrsDocumentArticleParamModel trsDocumentArticle = new TrsDocumentArticleParamModel
            {
                Tr = item.Title,
                Sd = item.TemporaryReceiptNumber,
                Sr = item.SerialNumber.ToInt(),
                PayReceiveCode = item.PayReceiveCode,
                __RC = getType.Data.Result.TransactionType == 1 ? -1 : 1,
                StoreCode = item.CenterCode.ToString(),
                BankCode = item.BankCode,
                PosID = item.TerminalCode,
                CashDeskCode = item.CashCode.ToString(),
                CashDeskName = item.Description,
                Bl = item.Amount,
                CatalogVoucherHeaderCode = item.SanadCode == 0 ? null : item.SanadCode.ToString()
            };
            trsDocumentArticle.AccountInfoArticles = new List<TrsDocumentArtiklDto>();
            // Each tafsil item becomes a permanent, non-temporary article. Its state comes from
            // ChangeTafsilStateAccount with the item's group code and the payment type's
            // TransactionType.
            foreach (var itemTafsil in item.TafsilItems)
            {
                trsDocumentArticle.AccountInfoArticles.Add(new TrsDocumentArtiklDto
                {
                    Id = itemTafsil.TafsilCode,
                    TafsilCode = itemTafsil.TafsilCode,
                    TafsilName = itemTafsil.TafsilName,
                    TafsilTypeEnum = (TafsilType)itemTafsil.SelectItem,
                    TafsilGroupCode = itemTafsil.TafsilGroupCode,
                    IsPermanent = true,
                    IsTemporary = false,
                    DocumentStateTypeEnum = AnnualAccountingManager.ChangeTafsilStateAccount(itemTafsil.TafsilGroupCode, getType.Data.Result.TransactionType)
                });
            }

            // IsReal 1 fills cheque details from CheckInfo, and 3 or 5 fill card-terminal details
            // from PosTInfo. Any other value adds neither, leaving only the plain article.
            switch (item.IsReal)
            {
                //چک 
                case 1:
                    trsDocumentArticle.TrsCheq = new TrsCheq
                    {
                        FiscalYear = 201,
                        BankCode = item.CheckInfo.BankCode,
                        BankBrunchCode = item.CheckInfo.BankBlockCode,
                        CheqNumber = item.CheckInfo.CheckNumber.ToInt(),
                        CheqType = 5,
                        CheqDate = item.CheckInfo.CheckDate.ToDateTime(),
                        IsChangable = false,
                        Ammount = item.Amount,
                        CheqSarResidDate = item.CheckInfo.CheckDate.ToDateTime(),
                        Description = item.Description,
                        TrackingCode = item.CheckInfo.TraceCode,
                        RadifNumber = item.CheckInfo.RadifNumber,
                        CombinationCode = item.CheckInfo.BranchCode
                    };
                    break;
                //کارتخوان
                //بن کارت
                case 3:
                case 5:
                    trsDocumentArticle.TrsPosT = new TrsPosT
                    {
                        FiscalYear = 201,
                        Amount = item.Amount,
                        Title = "کارتخوان",
                        PosTTid =item.TerminalCode,
                        PosTStan = item.PosTInfo.Stan.ToInt(),
                        PosTCardNumber = item.PosTInfo.CardNumber,
                        PosTCardType = item.PosTInfo.CardType,
                        PosTRrn = item.PosTInfo.RRN.ToInt(),
                        Description = item.Description,
                    };
                    break;

            }

            // Every title row adds one article; the list is returned as ShopInvoiceTrsArticles.
            trsDocumentArticleList.Result.Add(trsDocumentArticle);
       
        }

        #endregion

         // The header code from CreateNewInvoiceCommand is returned here as the message and again
         // as ShopInvoiceHeaderCode.
         Result.Message = resultInvoice.Data.Result.HeaderCode.ToString();
        return new ShopSaveResult
        {
            ResultModel = Result,
            ShopInvoiceHeaderCode = resultInvoice.Data.Result.HeaderCode.ToString(),
            ShopInvoiceTrsArticles = trsDocumentArticleList.Result           
        };
    }
}
