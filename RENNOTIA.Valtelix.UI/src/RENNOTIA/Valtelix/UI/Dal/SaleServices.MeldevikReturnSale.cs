/*
 * Collects one user's unposted return-sale lines and refund payments for one customer over a date
 * range, and posts them as one accounting document. Inventory rows are grouped by sale center, and
 * each group is converted to accounting articles through GetAnDocumentHsArtiklsShopModeAsync into
 * one shared list. Cash, per-row and bank refunds from sl_payinfo become payout articles of a
 * single treasury document, whose accounting articles join the same document. After insertion, the
 * treasury document and the source invoices are stamped with the new document's code, so the
 * CodeHsSanad is null filter in every query skips them on a later run.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using RENNOTIA.Valtelix.Application.Handlers.Commands;
using RENNOTIA.Valtelix.Application.Interfaces;
using RENNOTIA.Valtelix.Application.ViewModels.Accounting;
using RENNOTIA.Valtelix.Application.ViewModels.Accounting.Anbar;
using RENNOTIA.Valtelix.Application.ViewModels.Common;
using RENNOTIA.Valtelix.Application.ViewModels.DocMan.QueryModels;
using RENNOTIA.Valtelix.Application.ViewModels.DocWeb;
using RENNOTIA.Valtelix.Application.ViewModels.InputOutput;
using RENNOTIA.Valtelix.Application.ViewModels.Products;
using RENNOTIA.Valtelix.Application.ViewModels.Sales;
using RENNOTIA.Valtelix.Application.ViewModels.SystemConfig;
using RENNOTIA.Valtelix.Application.ViewModels.Treasury;
using RENNOTIA.Valtelix.Application.ViewModels.Trs.TrsQueryModels;
using RENNOTIA.Valtelix.Domain.Entities;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Anbar;
using RENNOTIA.Valtelix.Domain.Entities.App;
using RENNOTIA.Valtelix.Domain.Entities.DocMan;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.QueryModels.Anbar;
using RENNOTIA.Valtelix.Domain.QueryModels.Tarafh;
using RENNOTIA.Valtelix.Domain.QueryModels.Treasury;
using RENNOTIA.Valtelix.Domain.Reports.Anbar;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Extensions;
using System.Data;
using System.Net;
using RENNOTIA.Valtelix.Application.Enums.Anbar;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Enums.Common;
using RENNOTIA.Valtelix.Application.Enums.DocMan;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Exceptions;
using RENNOTIA.Valtelix.Domain.Models;
using RENNOTIA.Valtelix.Domain.Models.InputOutput.OpeningAccounts;
using RENNOTIA.Valtelix.Domain.Reports;
using RENNOTIA.Valtelix.Domain.Reports.Treasury;
using RENNOTIA.Valtelix.Domain.VM.Accounting;
using RENNOTIA.Valtelix.Domain.VM.Anbar;
using RENNOTIA.Valtelix.Domain.VM.Anbar.Transaction;
using RENNOTIA.Valtelix.Domain.VM.Common;
using RENNOTIA.Valtelix.Domain.VM.DocMan;
using RENNOTIA.Valtelix.UI.Extentions;
using RENNOTIA.Valtelix.UI.Models.Api;
using RENNOTIA.Valtelix.UI.Models.Chart;
using RENNOTIA.Valtelix.UI.Models.ElecInvoice;
using RENNOTIA.Valtelix.UI.Models.Ftp;
using RENNOTIA.Valtelix.UI.Models.Query;
using RENNOTIA.Valtelix.UI.Models.Settings;
using RENNOTIA.Valtelix.UI.Models.Trs;
using static System.Net.WebRequestMethods;
using File = System.IO.File;
using RENNOTIA.Valtelix.UI.Enums;
using static RENNOTIA.Valtelix.UI.Models.Query.SaleQueryModels;
using SQLR = RENNOTIA.Valtelix.Domain.QueryModels.Sale.SaleQueryResults;
using ADR = RENNOTIA.Valtelix.Domain.QueryModels.Anbar.AnbarQueryResults;
using C = System.Collections;
using static RENNOTIA.Valtelix.UI.Models.Query.ACT_0159;
using System.Numerics;
using static RENNOTIA.Valtelix.Domain.Exceptions.ErrorCodes;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Shared.Common.Constants.Common;
using ICSharpCode.SharpZipLib.Zip;
using RENNOTIA.Valtelix.UI.Enums.Valtelix;
using Utils;
using static Utils.DataAccess;
using static RENNOTIA.Valtelix.UI.Dal.RepositoryServices;

namespace RENNOTIA.Valtelix.UI.Dal
{
    /// <summary>
    /// Relies on BaseService members used below (LoginInfo, _translate and the injected services)
    /// and passes the same dependencies on to the AccountingServices and TrsServices instances it
    /// creates.
    /// </summary>
    public class SaleServices : BaseService
    {

        /// <summary>
        /// Stops at the first failing step and returns its ResultModel. Otherwise it returns the
        /// result of the last step that ran. Every query limits rows to CodeUserInsert = UserCode,
        /// the login's current year and Hesab_No = costumercode, where a party without Hesab_No
        /// counts as issuerTafsilCode. For example, with issuer 500, a party with null Hesab_No
        /// matches customer 500 but not customer 700.
        /// </summary>
        private async Task<ResultModel> SaveMeldevikSystemReturnSaleAsync(
            SqlConnection connection,
            long? costumercode,
            long UserCode,
            DateTime FromDateime,
            DateTime ToDateime,
            short fiscalYear,
            long? cashDeskCode = null,
            long? issuerTafsilCode = null)
        {
            // Receives both the inventory-derived articles and the treasury articles; it is
            // inserted only if at least one article ends up in it.
            HsDocument accDocumentReturnSale = new HsDocument();
            // Bound as @FromDate and @ToDate in every query here, and reused for the final UPDATE
            // so the same date window is stamped.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            var returnValue = new ResultModel();

            // The query multiplies amounts by Zarib_Arz, and each article below is tagged with
            // this currency code.
            long BaseCurrencyCode = LoginInfo.BaseCurrencyCode;  

            // A single AnDocument is reused for every sale center. Its header (year, date, type,
            // customer) is set once, and its Details and SlCenter are replaced per group.
            AnDocument Ansanad = new AnDocument();
            Ansanad.Salmali = Convert.ToInt32(fiscalYear);
            Ansanad.Date = ToDateime;
            // Picks the document type under the ReturnSale parent. Its CustomerMoain is later used
            // as ToMoainCode for every treasury article.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(Convert.ToInt32(EnumManager.DocumentTypeParentCode.ReturnSale), connection);
            // Resolves the internal party code from the account number. ToLong(0) yields 0 when no
            // TarafH row matches.
            Ansanad.Customer.Code = (await GetSqlResultAsync(connection, "Select Code From TarafH Where Hesab_No=" + costumercode.ToLong())).ToLong(0);
            Ansanad.Summery = "";
            await Ansanad.SanadType.SetChildAsync(_translate,connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            // One row per product, unit, warehouse, service flag, product id, name, part and sale
            // center. QtyIn sums absolute quantities so returns arrive positive, and QtyOut is 0.
            // ZaribTabdil is the literal 1.
            string sqlCommand = $@" 
                SELECT CodeKala = Rz.Code_Kala
                      ,CodeUnit = Ka.Unit
                      ,ZaribTabdil = 1	
                      ,Rz.Code_Anbar
                      ,SumMablagh = SUM(SumMablagh * Zarib_Arz)
                      ,QtyIn = SUM(ABS(QtyMain))
                      ,QtyOut = 0
                      ,Takhfif_Riz = SUM(Takhfif_Riz * Zarib_Arz)
                      ,Avarez = SUM(MablaghAvarez * Zarib_Arz)
                      ,Maliyat = SUM(MablaghMaliyat * Zarib_Arz)
                      ,Khales = SUM(SumMablagh * Zarib_Arz) - SUM(Takhfif_Riz * Zarib_Arz) + SUM(MablaghAvarez * Zarib_Arz) + SUM(MablaghMaliyat * Zarib_Arz)
                      ,Fi= CASE WHEN SUM(ABS(QtyMain)) = 0 THEN 0 ELSE (SUM(SumMablagh * Zarib_Arz)/SUM(ABS(QtyMain)) ) END
                      ,Ka.IsServices
                      ,ProductId = Rz.Shenaseh
                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)
                      ,CodePart = Rz.CodePartProperty
                      ,SaleCenterCode = Rz.Code_SL_Centers
                  FROM v_An_RizSanad1 Rz WITH(NOLOCK) 
                 INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala 
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.datem between @FromDate and @ToDate
                   AND CodeMoadel IN (10) and SaleSystemCode in (5,6) and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                   And IsNull(Tar.Hesab_No,{issuerTafsilCode.ToLong()})={costumercode.ToLong()} 
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers 
            ";
            // Rows are read positionally through GetFieldValue(dataset, column, index).
            List<object> dataset = await RunGetTempDataSetAsync(connection, sqlCommand, param);
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService,_taxService);
            // When no rows match, Ansanad.Details stays empty. That later selects the "Trs" system
            // and the treasury summary for the accounting document.
            if (dataset.Count > 0)
            {
                // Maps each sale center code to the row indexes in that center. For example, rows
                // with centers 3, 3, 7 give {3: [0, 1], 7: [2]}, and each key produces one
                // conversion call.
                var rowsByCenter = new Dictionary<long, List<int>>();

                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var saleCenterCode = GetFieldValue(dataset, "SaleCenterCode", i).ToLong();

                    if (!rowsByCenter.TryGetValue(saleCenterCode, out var indexes))
                    {
                        indexes = new List<int>();
                        rowsByCenter[saleCenterCode] = indexes;
                    }

                    indexes.Add(i);
                }

                // Created once outside the center loop and passed to every conversion call. It is
                // the list that later feeds the accounting document.
                List<HsArtikle> accArticleList = new List<HsArtikle>();

                foreach (var centerGroup in rowsByCenter)
                {
                    // Without clearing, rows of earlier centers would be converted again with the
                    // next center.
                    Ansanad.Details.Clear();
                    Ansanad.SlCenter.Code = centerGroup.Key;

                    foreach (int i in centerGroup.Value)
                    {
                        // Assigned on every row of the group, so the header keeps the value of the
                        // last row processed before conversion.
                        Ansanad.Anbar.Code = GetFieldValue(dataset, "Code_Anbar", i).ToLong();
                        var unitCode = GetFieldValue(dataset, "CodeUnit", i).ToLong();
                        var productCode = GetFieldValue(dataset, "CodeKala", i).ToLong();

                        SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto();

                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        // Quantity and amounts are copied as aggregated. Takhfif_Riz goes to
                        // Takhfif, Avarez to Tax, and Maliyat to Toll.
                        Artikl.ZaribTabdil = GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal();
                        Artikl.SumPrice = GetFieldValue(dataset, "SumMablagh", i).ToDecimal();
                        Artikl.Qty = GetFieldValue(dataset, "QtyIn", i).ToDecimal();
                        Artikl.Takhfif = GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal();
                        Artikl.Tax = GetFieldValue(dataset, "Avarez", i).ToDecimal();
                        Artikl.Toll = GetFieldValue(dataset, "Maliyat", i).ToDecimal();
                        Artikl.Currency.Code = BaseCurrencyCode;

                        Ansanad.Details.Add(Artikl);
                    }

                    // Resetting the tafsil first means a group whose center code is 0 or less does
                    // not keep the previous group's tafsil, because SetChildAsync is skipped for
                    // it.
                    Ansanad.SlCenter.Tafsil = new HsTafsil();
                    if (Ansanad.SlCenter.Code > 0)
                        await Ansanad.SlCenter.SetChildAsync(connection);

                    // Passing 0 and the shared list each time lets articles from all centers
                    // accumulate before the tafsil levels are set once.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0, accArticleList);

                    if (returnValue.Result.Not())
                        return returnValue;

                }
                // Runs over the full collected list before its articles are copied into the
                // accounting document.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentReturnSale.Artikle.AddRange(accArticleList);
            }

            // Treasury
            TrsDocument TrsSanad = new TrsDocument();
            // The treasury document takes the same fiscal year and date (ToDateime) as the
            // inventory header.
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;

            List<PayReceiveArticleParamModel> payReceiveArticleList = new List<PayReceiveArticleParamModel>();

            // Cash refunds (CodeNoeePardakht = 1) are summed per cash desk of the invoice's sale
            // model, so there is one payout per desk.
            sqlCommand = $@"  
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (10)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{issuerTafsilCode.ToLong()})={costumercode.ToLong()}
                   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";
            // Each row yields a payout with TrsType 0.
            var CashAmount =await GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            foreach (var item in CashAmount)
            {
                PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Pardakht;
                payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = item.Amount;
                // A supplied cashDeskCode overrides the desk from the data but does not merge
                // rows. For example, desks 4 (100) and 9 (50) with cashDeskCode 2 still give two
                // articles of 100 and 50, both on desk 2.
                payReceiveArticle.CashDeskCode = cashDeskCode??item.CashDeskCode;
                payReceiveArticle.Summery = _translate.GetValue("بابت پرداخت از صندوق بابت مرجوعی فروش");
                payReceiveArticleList.Add(payReceiveArticle);
            }


            // Payments with CodeNoeePardakht = 2 are not grouped, so each payment row keeps its
            // own tracking code, tracking date and bank name.
            sqlCommand = $@" 
                SELECT P.Mablagh
                      ,P.TrackingDate
                      ,P.CodePeigiri
                      ,P.NameBank 
                      ,M.CashDeskCode
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (10)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{issuerTafsilCode.ToLong()})={costumercode.ToLong()}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                    ";
            dataset =await RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Pardakht;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 2;
                    payReceiveArticle.Price = GetFieldValue(dataset, "Mablagh", i).ToDecimal();
                    // The desk comes from a left join and may be missing, so it goes through
                    // ToStringEmpty before ToLong unless cashDeskCode is given.
                    payReceiveArticle.CashDeskCode = cashDeskCode ?? GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong(); 
                    payReceiveArticle.TrackingCode = GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                    // A null or unparsable date leaves TrackingDate null through the ?. chain.
                    payReceiveArticle.TrackingDate = GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                    payReceiveArticle.ChequeBankName = GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.GetValue("بابت پرداخت از صندوق بابت مرجوعی فروش");
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // Bank refunds (CodeNoeePardakht = 3) are summed per bank, giving one payout per
            // CodeBank and NameBank pair with TrsType 1.
            sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (10)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{issuerTafsilCode.ToLong()})={costumercode.ToLong()}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                 GROUP BY P.CodeBank, P.NameBank 
            ";

            dataset = await RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Pardakht;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 1;
                    payReceiveArticle.Price = GetFieldValue(dataset, "Mablagh", i).ToDecimal();
                    payReceiveArticle.BankCode = GetFieldValue(dataset, "CodeBank", i).ToLong();
                    payReceiveArticle.ChequeBankName = GetFieldValue(dataset, "NameBank", i).ToStringEmpty(); ;
                    payReceiveArticle.Summery = _translate.GetValue("بابت برداشت از بانک");
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // No treasury document is created when none of the three payment queries returned
            // rows.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
                HsDocument HsTrsdocument = new HsDocument();

                // Mapping must precede validation, because CheckValidDataTrsDocumentAsync checks
                // the TrsDetail filled here.
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);

                if (returnValue.Result.Not())
                    return returnValue;

                // HsTrsdocument is passed empty. Its Artikle list is read afterwards and merged
                // into the accounting document.
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");

                if (returnValue.Result.Not())
                    return returnValue;

                // Reports the treasury document's CodeAtfSanad on the current result.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));

                accDocumentReturnSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            if (accDocumentReturnSale.Artikle.Count > 0)
            {
                // Articles are sorted ascending by Bastankar, with ties broken by Moain code,
                // before insertion.
                accDocumentReturnSale.Artikle = accDocumentReturnSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                accDocumentReturnSale.SalMali = this.LoginInfo.CurrentYear;
                // Details holds the last center's rows, which is non-empty whenever the inventory
                // query returned anything. So "Sale" means inventory rows existed, and "Trs" means
                // only treasury articles exist.
                accDocumentReturnSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                accDocumentReturnSale.SaderKonandeh = this.LoginInfo.UserName;
                accDocumentReturnSale.CodeSanadType = Convert.ToInt32(AccDocumentType.عمومي);
                accDocumentReturnSale.Doc_DateM = Ansanad.Date.Date;
                accDocumentReturnSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد برگشت از فروش") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");
                // A branch code of 0 or less becomes -1.
                accDocumentReturnSale.CodeOwnerShobeh = this.LoginInfo.BranchCode.ToLong() <= 0 ? -1 : this.LoginInfo.BranchCode.ToLong();
                // Set to -1 before insertion. The UPDATE below reads Code from this object after
                // InsertDocumentServisecAsync returns.
                accDocumentReturnSale.Code = -1;

                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentReturnSale, "", false);

                if (returnValue.Result.Not())
                    return returnValue;

                if (returnValue.Result)
                {
                    // Stamps the treasury document and every matching invoice with the accounting
                    // document code and sets Gatee = 1. This takes the invoices out of the
                    // CodeHsSanad is null filter used by all queries above. The party filter
                    // mirrors the selection rule: when costumercode equals issuerTafsilCode,
                    // parties with null Hesab_No are included as well.
                    sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = {accDocumentReturnSale.Code} 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad={accDocumentReturnSale.Code} ,Gatee=1
                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (10))
                          {(costumercode==issuerTafsilCode ? " and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + issuerTafsilCode + ")" : " and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + costumercode + ")")}
                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert={UserCode.NullIf("null")}";

                    // TrsDocumentCode supplies @TrsDocumentCode from TrsSanad, whether or not a
                    // treasury document was inserted in this run.
                    await RunExecuteCommandAsync(connection, sqlCommand, new { HsDocumentCode = accDocumentReturnSale.Code, TrsDocumentCode = TrsSanad.Code, FromDate = param.FromDate, ToDate = param.ToDate });
                }
            }
            // When neither the inventory nor the payment queries produce articles, this is still
            // the empty ResultModel created at the start.
            return returnValue;
        }




    }
}
