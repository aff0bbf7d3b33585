/*
 * Posts accounting vouchers that close out store cash-desk sales entered by one user over a date
 * range, one pass per customer. Each pass adds up that customer's unposted sale rows into sale
 * articles and turns them into accounting lines with GetAnDocumentHsArtiklsShopModeAsync. It then
 * builds a treasury document from the cash, cheque and bank receipts on the matching invoices, and
 * appends that document's accounting lines to the same shared HsDocument. The combined lines are
 * posted through AccountingServices, and the treasury document and invoices are then stamped with
 * the new voucher code so later runs leave them out. A final pass handles the default customer
 * together with every customer the first query did not list, and any failed ResultModel ends the
 * method and is returned unchanged.
 */
using Dapper;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Models;
using System.Data;
using Utils;
using AutoMapper;
using Mapster;
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using System.Collections.Generic;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using RENNOTIA.Valtelix.UI.Tools;
using Microsoft.AspNetCore.SignalR;
using Quartz;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Shared; 
using System.Text.RegularExpressions;
using MediatR;
using System.Dynamic;
using RENNOTIA.Valtelix.Application.SaleInvoices.Commands.CalculateTax;
using RENNOTIA.Valtelix.Application.Errors;
using RENNOTIA.Valtelix.Application.SaleRemoves.Commands.CreateSaleRemove;
using RENNOTIA.Valtelix.Application.DTOs.Sale;
using RENNOTIA.Valtelix.Application.SaleReturns.Commands.CreatePlutesSaleReturn;
using RENNOTIA.Valtelix.Application.SaleLists.Commands.CreateSaleList; 
using RENNOTIA.Valtelix.UI.Helper;
using RENNOTIA.Valtelix.Application.Shared.Security.Token;
using RENNOTIA.Valtelix.Application.Treasurys.Commands.CreateTreasury;
using RENNOTIA.Valtelix.Application.AccDocuments.Commands.InsertDocumentServisec;
using RENNOTIA.Valtelix.UI.Models.An;
using RENNOTIA.Valtelix.UI.Models.Sl;
using RENNOTIA.Valtelix.Application.SaleInvoices.Commands.CreateSaleInvoice;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using static RENNOTIA.Valtelix.UI.Dal.RepositoryServices;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices
    {

        /// <summary>
        /// AnHsdocument is the caller's voucher object and is reused across all passes: lines pile
        /// up in it during a pass and are cleared after each successful post. Passes that posted
        /// earlier are not rolled back by this method if a later pass returns a failure.
        /// </summary>
        private async Task<ResultModel> SaveMelroriaSystemSaleTaghyeerAsync(SqlConnection connection, long UserCode, DateTime FromDateime, DateTime ToDateime, HsDocument AnHsdocument)
        {
            // Each query below reads FromDate and ToDate from this object, and the final UPDATE
            // passes the same two values again.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            // Holds the result of whichever step ran last. If no pass posts anything, this default
            // ResultModel is what gets returned.
            ResultModel returnValue = new ResultModel();


            #region DefaultCustomer
            // Reads the default customer key. If the value cannot be converted, it falls back to
            // -1.
            var defaultCustomerCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')", null)).ToLong(-1);

            #endregion

            // Lists the distinct customers, other than the default one, that have unposted sale
            // rows for this user, date range and current fiscal year. The inner join to Tbltafzili
            // also drops any customer without a matching detail-account row, so those customers
            // fall into the final default-customer pass.
            var sqlCommand = $@" 
                SELECT Tar.Code,Tafz.ID
                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) 
                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala 

                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh AND Tar.Code!={defaultCustomerCode}
                 INNER JOIN Tbltafzili Tafz ON Tafz.Code=Tar.Hesab_No 
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.date_regm between @FromDate and @ToDate
                   AND CodeMoadel=1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                 GROUP BY Tar.Code,Tafz.ID
            ";

            // The rows of this dataset decide the pass count, and its Code column is reused later
            // to build the NOT IN list for the final pass.
            var datasetCustomerCode = await RunGetTempDataSetAsync(connection, sqlCommand, param);
            // Becomes true only on the last pass. Every later filter reads it to choose between
            // "Tar.Code = current customer" and "Tar.Code not in (all listed customers)".
            bool defaultCustomerCodeflag = false;
            // Runs one more time than there are listed customers. For example, with customers 10
            // and 12 listed, j takes the values 0 and 1 for those customers, and j = 2 is the
            // default-customer pass, which filters with "not in(10,12)".
            for (int j = 0; j < datasetCustomerCode.Count + 1; j++)
            {
                #region GetCustomerCode
                long currentCustomerCode = 0;
                // This is the extra, final iteration. It has no row in datasetCustomerCode, so it
                // uses the default customer code instead of reading a row.
                if (j == datasetCustomerCode.Count)
                {
                    currentCustomerCode = defaultCustomerCode;
                    defaultCustomerCodeflag = true;
                }
                else
                {
                    // If the Code cell cannot be converted, it falls back to -1.
                    currentCustomerCode = DataAccess.GetFieldValue(datasetCustomerCode, "Code", j).ToLong(-1);
                }
                #endregion

                #region RrimaryVariable
                long baseCurrencyCode = LoginInfo.BaseCurrencyCode;


                // A new sale document is built on every pass. Only its header fields and Details
                // are used, to produce accounting lines and header values further down.
                AnDocument Ansanad = new AnDocument();
                // Returns the current fiscal year's code only when both FromDate and ToDate fall
                // inside that year's start and end dates. Otherwise it yields -1, and the check
                // below throws.
                Ansanad.Salmali = (await DataAccess.GetSqlResultAsync(connection, "Select Top 1 Code From Hs_Salmali Where @FromDate between Start_DateM and End_DateM and @ToDate between Start_DateM and End_DateM and Code=" + LoginInfo.CurrentYear.ToString(), param)).ToLong(-1);
                Ansanad.Date = ToDateime;
                // Takes the first document type under the Sale parent. The SetChildAsync calls
                // that follow load the related records, including the CustomerMoain that the
                // receipt articles use later.
                Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(DocumentTypeParentCode.Sale.ToInt(), connection);
                Ansanad.Customer.Code = currentCustomerCode;
                Ansanad.Summery = "";
                // The center code is -1 here, and SetChildAsync is still called on it like the
                // other children.
                Ansanad.SlCenter.Code = -1;
                await Ansanad.SanadType.SetChildAsync(_translate, connection);
                await Ansanad.Customer.SetChildAsync(connection);
                await Ansanad.SlCenter.SetChildAsync(connection);
                #endregion

                // Stops the whole run with an exception, not a failed ResultModel, when the date
                // range is not inside the current fiscal year.
                if (Ansanad.Salmali <= 0)
                {
                    throw new Exception("تاریخ در محدوده سال مالی جاری نمی باشد");
                }

                #region CreateRizArt

                // Adds up unposted sale rows by product, unit, warehouse, service flag, product
                // id, display name and part property. Each money column is multiplied by Zarib_Arz
                // before it is summed, and quantity uses ABS(QtyMain). The customer filter is
                // spliced in from defaultCustomerCodeflag; an empty customer list becomes "not
                // in(0)".
                sqlCommand = $@" 
                SELECT CodeKala = Rz.Code_Kala
                      ,CodeUnit = Ka.Unit
                      ,ZaribTabdil = 1
                      ,Rz.Code_Anbar
                      ,SumMablagh = SUM(SumMablagh * Zarib_Arz)
                      ,QtyOut = SUM(ABS(QtyMain))
                      ,QtyIn = 0
                      ,Takhfif_Riz = SUM(Takhfif_Riz * Zarib_Arz)
                      ,Avarez = SUM(MablaghAvarez * Zarib_Arz)
                      ,Maliyat = SUM(MablaghMaliyat * Zarib_Arz)
                      ,Khales = SUM(SumMablagh * Zarib_Arz) - SUM(Takhfif_Riz * Zarib_Arz) + SUM(MablaghAvarez * Zarib_Arz) + SUM(MablaghMaliyat * Zarib_Arz)
                      ,Fi = CASE 
                                WHEN SUM(ABS(QtyMain)) = 0 THEN 0 
                                ELSE (SUM(SumMablagh * Zarib_Arz)/SUM(ABS(QtyMain)) ) 
                            END
                      ,Ka.IsServices
                      ,ProductId = Rz.Shenaseh
                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)
                      ,CodePart = Rz.CodePartProperty
                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) 
                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala 
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh  {(defaultCustomerCodeflag==false?" AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true))+")")}
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.date_regm between @FromDate and @ToDate
                   AND CodeMoadel=1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty 
            ";
                // A single AccountingServices instance serves both the tafsil-level lookup and the
                // final InsertDocumentServisecAsync call in this pass.
                var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
                var dataset = await RunGetTempDataSetAsync(connection, sqlCommand, param);
                // If there are no sale rows, Details stays empty. The voucher is then labelled as
                // a treasury voucher further down.
                if (dataset.Count > 0)
                {
                    List<SaleArticleProduct> productList = new List<SaleArticleProduct>();
                    for (int i = 0; i <= dataset.Count - 1; i++)
                    {
                        // The warehouse code is overwritten on every row, so the document keeps
                        // the warehouse of the last row read.
                        Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong(-1);
                        var unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                        var productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);
                        var Artikl = new SaleDocumentArtiklDto();
                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        // ZaribTabdil is always 1, because the query returns that constant.
                        Artikl.ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal();
                        Artikl.SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal();
                        Artikl.Qty = DataAccess.GetFieldValue(dataset, "QtyOut", i).ToDecimal();
                        Artikl.Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal();
                        // The Avarez column is copied into Tax and the Maliyat column into Toll,
                        // exactly as the query names them.
                        Artikl.Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal();
                        Artikl.Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal();
                        // The amounts were already multiplied by Zarib_Arz in SQL, so each article
                        // is tagged with the login's base currency.
                        Artikl.Currency.Code = baseCurrencyCode;
                        Ansanad.Details.Add(Artikl);
                    }

                    List<HsArtikle> accArticleList = new List<HsArtikle>();
                    // Fills accArticleList with the accounting lines for the sale document. A
                    // failure here returns at once, before anything in this pass is written.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0, accArticleList);
                    if (!returnValue.Result) return returnValue;

                    // Fills in tafsil-level details on the new lines before they join the shared
                    // voucher.
                    await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                    AnHsdocument.Artikle.AddRange(accArticleList);
                }
                #endregion

                // The treasury document takes the sale document's fiscal year and date, which is
                // ToDateime.
                TrsDocument TrsSanad = new TrsDocument();
                TrsSanad.Salmali = Ansanad.Salmali;
                TrsSanad.DocDate = Ansanad.Date;

                List<PayReceiveArticleParamModel> payReceiveArticleList = new List<PayReceiveArticleParamModel>();

                #region CashDesk

                // Cash receipts: payments with CodeNoeePardakht 1 on invoices that are not voided,
                // whose FactorTypes model is 1, or 20 when the invoice has payment rows. The
                // amounts are summed per cash desk of the invoice's sale model.
                sqlCommand = $@" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(defaultCustomerCodeflag==false?" AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";

                // Loads the cash rows directly into typed TrsCashDeskAmount objects. The cheque
                // and bank queries below use the generic dataset helper instead.
                var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);

                // Adds one receipt article per cash desk, with TrsType 0.
                foreach (var item in CashAmount)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = TrsOperationType.Garayesh;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    // The receipt is credited from the customer moain of the sale document type
                    // that was loaded above.
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 0;
                    payReceiveArticle.Price = item.Amount;
                    payReceiveArticle.CashDeskCode = item.CashDeskCode;
                    payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }


                #endregion

                #region CheckDesk

                // Cheque receipts (CodeNoeePardakht 2) are not grouped. Each payment row becomes
                // its own article, with its own tracking code, tracking date and bank name.
                sqlCommand = $@" 
                SELECT P.Mablagh
                      ,P.TrackingDate
                      ,P.CodePeigiri
                      ,P.NameBank 
                      ,M.CashDeskCode
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(defaultCustomerCodeflag == false ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) ";
                dataset = await RunGetTempDataSetAsync(connection, sqlCommand, param);

                if (dataset.Count > 0)
                {
                    for (int i = 0; i <= dataset.Count - 1; i++)
                    {
                        PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                        payReceiveArticle.TrsOperationType = TrsOperationType.Garayesh;
                        payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                        payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                        payReceiveArticle.TrsType = 2;
                        payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal();
                        // Turns the value into a string first, so an empty cell still converts
                        // through ToLong.
                        payReceiveArticle.CashDeskCode = DataAccess.GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong();
                        payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                        // The tracking date may be null. The null-conditional call keeps a null
                        // date from throwing.
                        payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                        payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                        payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber;
                        payReceiveArticleList.Add(payReceiveArticle);
                    }
                }
                #endregion

                #region BankDesk

                // Bank card receipts (CodeNoeePardakht 3) are summed per bank code and bank name.
                // Unlike the cash and cheque queries, this one has no Sl_SaleModel join, so no
                // cash desk is attached.
                sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(defaultCustomerCodeflag == false ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))
                 GROUP BY P.CodeBank, P.NameBank 
            ";
                dataset = await RunGetTempDataSetAsync(connection, sqlCommand, param);
                if (dataset.Count > 0)
                {
                    for (int i = 0; i <= dataset.Count - 1; i++)
                    {
                        PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                        payReceiveArticle.TrsOperationType = TrsOperationType.Garayesh;
                        payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                        payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                        // Cash, cheque and bank articles use TrsType 0, 2 and 1 in that order.
                        payReceiveArticle.TrsType = 1;
                        // Reads the "Mablagh" column, while the query aliases the sum as MABLAGH.
                        payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal();
                        payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong();
                        payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                        payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber;
                        payReceiveArticleList.Add(payReceiveArticle);
                    }
                }

                #endregion

                // A treasury document is only created when at least one receipt of any kind was
                // found for this customer.
                if (payReceiveArticleList.Count > 0)
                {
                    var trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
                    HsDocument HsTrsdocument = new HsDocument();
                    // The receipt articles are turned into treasury lines, then validated, then
                    // inserted. Each step returns on failure before anything is appended to the
                    // shared voucher.
                    TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
                    returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                    if (!returnValue.Result) return returnValue;
                    // HsTrsdocument is a new, empty voucher object that the insert fills with the
                    // treasury document's accounting lines. Those lines are then merged into
                    // AnHsdocument.
                    returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, DocumentSubType.Sale.ToString());
                    if (!returnValue.Result) return returnValue;
                    // Adds a success message for the treasury document number to whatever result
                    // the insert returned.
                    returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                    AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);
                }

                // Throws when the first pass's voucher has no lines at all, that is, when there
                // were neither goods nor receipts to post.
                if (AnHsdocument.Artikle.Count > 0)
                {

                    // یکدست کردن ترتیب ردیفها باعث می شود تا قیمت قاطی نشود
                    AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();

                    // Header values are set only when there is at least one line to post.
                    AnHsdocument.SalMali = LoginInfo.CurrentYear;
                    // If the pass had sale articles, the voucher is marked as a Sale voucher with
                    // the sales summary text. If it had only receipts, it is marked as a Trs
                    // voucher with the treasury summary text.
                    AnHsdocument.SystemSanad = (Ansanad.Details.Count > 0 ? DocumentSubType.Sale.ToString() : DocumentSubType.Trs.ToString());
                    AnHsdocument.SaderKonandeh = LoginInfo.UserName;
                    AnHsdocument.CodeSanadType = 1;
                    AnHsdocument.Doc_DateM = Ansanad.Date;
                    AnHsdocument.Summery = (Ansanad.Details.Count > 0 ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber);
                    // A branch code that is missing or not positive is stored as -1.
                    AnHsdocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);
                    // Posts the combined voucher. On success, AnHsdocument.Code holds the new
                    // voucher code that the stamping UPDATE uses.
                    returnValue = await accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument);
                    if (!returnValue.Result) return returnValue;
                    if (returnValue.Result)
                    {
                        // Two statements run in one batch. The first stamps the treasury document,
                        // but only if it has lines for this pass's customer set. The second stamps
                        // the matching invoices with the voucher code and sets Gatee to 1. Because
                        // every query above filters on a null CodeHsSanad, these rows are left out
                        // of later runs.
                        sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                        SET CodeHs_Sanad = @AccDocumentCode 
                        WHERE Code = @TrsDocumentCode  and Code In (Select CodeSanads From Trs_Rizsanad Where 1=1 {(defaultCustomerCodeflag == false ? " AND CodeTarafHesab=" + currentCustomerCode.ToString() : " AND CodeTarafHesab not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")} )
                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1
                        Where date_regm between @FromDate and @ToDate and IsEbtal=0 {(defaultCustomerCodeflag==false?" AND Code_Tarafh=" + currentCustomerCode.ToString() : " AND Code_Tarafh not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                        and (State in (Select Code From FactorTypes Where CodeMoadel=1) or (State in (Select Code From FactorTypes Where CodeMoadel=20) and Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=factor.Code and SalMali=factor.SalMali)))
                        and CodeHsSanad is null and SaleSystemCode=5 and CodeUserInsert={UserCode.NullIf("null")}";
                        // FromDate and ToDate are passed again because the invoice UPDATE uses the
                        // same date range as the queries that built this voucher.
                        await RunExecuteCommandAsync(connection, sqlCommand, new { AccDocumentCode = AnHsdocument.Code, TrsDocumentCode = TrsSanad.Code, FromDate = param.FromDate, ToDate = param.ToDate });
                        // Cleared so that the next customer's pass does not carry this voucher's
                        // code or lines.
                        AnHsdocument.Code = -1;
                        // Clearing the lines in place keeps the caller's HsDocument instance and
                        // empties it for the next pass.
                        AnHsdocument.Artikle.Clear();
                    }
                }
                else if (j == 0)
                    throw new Exception("هیچ سندی جهت صدور سند حسابداری وجود ندارد");
            }

            // Returns the result of the last step that ran, which on success is the last post or
            // insert in the final pass.
            return returnValue;
        }



    }
}
