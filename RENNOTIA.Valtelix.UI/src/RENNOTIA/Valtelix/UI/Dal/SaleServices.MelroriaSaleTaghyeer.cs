/*
 * Posts one user's unposted store sales for a date range into accounting, running one pass per
 * customer. It first lists the non-default customers that have matching sale rows. Each of them
 * then gets a pass, and a final pass covers every other customer. A pass builds a sales document
 * from aggregated rows and turns it into accounting articles. It also gathers payment receipts of
 * types 1, 2 and 3 into a treasury document inserted through TrsServices. Both sets of articles
 * are collected in one HsDocument, which AccountingServices inserts before the treasury and
 * invoice rows are stamped with its code.
 */
using DNTPersianUtils.Core;
using Mapster;
using Modules.Domain.DomainContracts.Common;
using Modules.Domain.DomainContracts.SaleManagement.Sale;
using Newtonsoft.Json;
using NReco.PdfGenerator;
using RENNOTIA.Valtelix.Application.Helpers;
using RENNOTIA.Valtelix.UI.Dal.Sepidar;
using RENNOTIA.Valtelix.UI.Models;
using SharedKernel.Utils;
using System.Data;
using System.Text.RegularExpressions;
using Utils;
using static RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.UI.Dal;

/// <summary>
/// The inherited fields _mediator, _translate and the other injected services are passed unchanged
/// to each AccountingServices and TrsServices instance created below.
/// </summary>
public class SaleServices : BaseService
{

    #region For Seyaghi & Gheyasi

    /// <summary>
    /// Fills and inserts AnHsdocument once per customer pass, so the caller's object is changed.
    /// Articles already in it when called are included in the first pass's document. It returns
    /// early with the failing ResultModel when building, validating or inserting fails.
    /// </summary>
    private async Task<ResultModel> SaveMelroriaSystemSaleTaghyeerAsync(SqlConnection connection, long UserCode, DateTime FromDateime, DateTime ToDateime, HsDocument AnHsdocument)
    {
        var param = new { FromDate = FromDateime, ToDate = ToDateime };
        var returnValue = new ResultModel();
        // The default customer is excluded from the per-customer list and handled only in the last
        // pass.
        long defaultCustomerCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')", null)).ToLong(-1);
        // Selects distinct customers with unposted rows (CodeHsSanad is null) for this user, sale
        // system 5, model 1 and the current year. Each customer found becomes its own pass.
        string sqlCommand = $@" 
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
        var datasetCustomerCode = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
        // Runs Count + 1 passes. For customers 12 and 40, j = 0 handles 12, j = 1 handles 40, and
        // j = 2 sets the flag and covers every customer not in that list, which includes the
        // default customer.
        bool defaultCustomerCodeflag = false; for (int j = 0; j < datasetCustomerCode.Count + 1; j++)
        {
            long currentCustomerCode = 0;
            if (j == datasetCustomerCode.Count)
            {
                currentCustomerCode = defaultCustomerCode;
                defaultCustomerCodeflag = true;
            }
            else
            {
                currentCustomerCode = DataAccess.GetFieldValue(datasetCustomerCode, "Code", j).ToLong(-1);
            }
            // Every sales and treasury article in a pass is recorded in the base currency, because
            // the amounts below are multiplied by Zarib_Arz.
            long baseCurrencyCode = LoginInfo.BaseCurrencyCode;

            AnDocument Ansanad = new AnDocument();
            // Matches the current year only when both FromDate and ToDate fall inside its start
            // and end dates. The positivity check after the child lookups rejects a range that
            // crosses or leaves the year.
            Ansanad.Salmali = (await DataAccess.GetSqlResultAsync(connection, "Select Top 1 Code From Hs_Salmali Where @FromDate between Start_DateM and End_DateM and @ToDate between Start_DateM and End_DateM and Code=" + LoginInfo.CurrentYear.ToString(), param)).ToLong(-1);
            Ansanad.Date = ToDateime;
            // The document type is the top type under the Sale parent. Its CustomerMoain is later
            // used as the source account for every treasury receipt.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync((Utils.EnumManager.DocumentTypeParentCode.Sale).ToInt(-1), connection);
            Ansanad.Customer.Code = currentCustomerCode;
            Ansanad.Summery = "";
            Ansanad.SlCenter.Code = -1;
            // These lookups fill the child objects from their codes. The customer's child data
            // therefore reflects currentCustomerCode, including the default customer on the last
            // pass.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            if (!(Ansanad.Salmali > 0)) throw new Exception("تاریخ در محدوده سال مالی جاری نمی باشد");

            // Aggregates sale rows per product, unit, warehouse, service flag, identifier, name
            // and part. Fi is guarded against a zero quantity, so a group of 100 with quantity 0
            // gets Fi 0 instead of a division error. The customer filter is a single code on
            // normal passes and a NOT IN list on the last pass; an empty list is replaced by 0 so
            // the SQL stays valid.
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
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh  {(!defaultCustomerCodeflag ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.date_regm between @FromDate and @ToDate
                   AND CodeMoadel=1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty 
            ";
            // One instance is used for both the article tier update and the final document insert
            // of this pass.
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                // Equivalent to i < dataset.Count.
                for (int i = 0; !(i > dataset.Count - 1); i++)
                {
                    // Overwritten for every row, so after the loop the document header holds the
                    // last row's warehouse.
                    Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong(-1);
                    long unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                    long productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);
                    var Artikl = new SaleDocumentArtiklDto();
                    Artikl.SalMali = Ansanad.Salmali;
                    Artikl.Product.Code = productCode;
                    Artikl.Unit.Code = unitCode;
                    // ZaribTabdil is always 1 from the query, because quantities are already in
                    // the main unit via QtyMain.
                    Artikl.ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1);
                    Artikl.SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1);
                    Artikl.Qty = DataAccess.GetFieldValue(dataset, "QtyOut", i).ToDecimal(-1);
                    Artikl.Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1);
                    // Tax takes the Avarez column and Toll takes the Maliyat column, as the query
                    // aliases them.
                    Artikl.Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1);
                    Artikl.Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1);
                    Artikl.Currency.Code = baseCurrencyCode;
                    Ansanad.Details.Add(Artikl);
                }
                var accArticleList = new List<HsArtikle>();
                // Converts the sales document into accounting articles collected in
                // accArticleList. A failure ends the whole method, and passes already inserted
                // stay as they are.
                returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0, accArticleList);
                if (!returnValue.Result) return returnValue;
                // Runs before the articles are merged, so the tier update applies to the sales
                // articles only; treasury articles come from TrsServices.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                AnHsdocument.Artikle.AddRange(accArticleList);
            }

            // Shares the fiscal year and date with the sales document so both land in the same
            // period.
            TrsDocument TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;
            var payReceiveArticleList = new List<PayReceiveArticleParamModel>();
            // Type 1 payments are summed per cash desk, giving one receipt per desk with TrsType
            // 0. Model 20 invoices count only when they have payment rows; model 1 invoices always
            // count.
            sqlCommand = $@" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(!defaultCustomerCodeflag ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {(global::Utils.TextExtensions.NullIf(UserCode, "null"))}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            foreach (TrsCashDeskAmount item in CashAmount)
            {
                PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = item.Amount;
                payReceiveArticle.CashDeskCode = item.CashDeskCode;
                payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber;
                payReceiveArticleList.Add(payReceiveArticle);
            }

            // Type 2 payments are not grouped: each row becomes its own receipt with TrsType 2.
            // This keeps its tracking code, tracking date and bank name.
            sqlCommand = $@" 
                SELECT P.Mablagh
                      ,P.TrackingDate
                      ,P.CodePeigiri
                      ,P.NameBank 
                      ,M.CashDeskCode
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(!defaultCustomerCodeflag ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {(global::Utils.TextExtensions.NullIf(UserCode, "null"))}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) ";
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; !(i > dataset.Count - 1); i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 2;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                    payReceiveArticle.CashDeskCode = DataAccess.GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong(-1);
                    payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                    // The tracking date passes through GetSystemDate only when ToDateTime yields a
                    // value; otherwise it stays null.
                    payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }
            // Type 3 payments are summed per bank, giving one receipt per bank with TrsType 1 and
            // the bank code.
            sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh  {(!defaultCustomerCodeflag ? " AND Tar.Code=" + currentCustomerCode.ToString() : " AND Tar.Code not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {(global::Utils.TextExtensions.NullIf(UserCode, "null"))}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))
                 GROUP BY P.CodeBank, P.NameBank 
            ";
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; !(i > dataset.Count - 1); i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 1;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                    payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1);
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }
            // The treasury document is created only when at least one receipt exists. A pass with
            // sales but no payments therefore posts only sales articles.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
                // A separate HsDocument collects the treasury's accounting articles so they can be
                // merged into AnHsdocument after a successful insert.
                HsDocument HsTrsdocument = new HsDocument();
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection);
                // Validation runs on the mapped details before insert; either failure returns
                // without touching AnHsdocument's articles.
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (!returnValue.Result) return returnValue;
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (!returnValue.Result) return returnValue;
                // This message is added to the current returnValue, which the accounting insert
                // below replaces.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);
            }
            // When the first pass has neither sales articles nor treasury articles, this throws; an
            // empty later pass is skipped. Articles are cleared after each insert, so they do not
            // build up in AnHsdocument across passes.
            if (AnHsdocument.Artikle.Count > 0)
            {
                // Sorting by Bastankar, then by Moain code, fixes the article order in the
                // inserted document whatever order sales and treasury articles arrived in.
                AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                AnHsdocument.SalMali = LoginInfo.CurrentYear;
                // The document is labelled Sale when the pass had sales details and Trs when only
                // treasury receipts produced articles. The summary text follows the same choice.
                AnHsdocument.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                AnHsdocument.SaderKonandeh = LoginInfo.UserName;
                AnHsdocument.CodeSanadType = 1;
                AnHsdocument.Doc_DateM = Ansanad.Date;
                AnHsdocument.Summery = (Ansanad.Details.Count > 0 ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber);
                // A branch code that is zero or negative is stored as -1.
                AnHsdocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument, "");
                if (!returnValue.Result) return returnValue;
                if (returnValue.Result)
                {
                    // Both updates run in one batch. The treasury document gets the accounting
                    // code, limited to documents whose rows belong to this pass's customers.
                    // Matching invoices get the code and Gatee = 1, which keeps them out of later
                    // runs through the CodeHsSanad is null filters.
                    sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                        SET CodeHs_Sanad = @AccDocumentCode 
                        WHERE Code = @TrsDocumentCode  and Code In (Select CodeSanads From Trs_Rizsanad Where 1=1 {(!defaultCustomerCodeflag ? " AND CodeTarafHesab=" + currentCustomerCode.ToString() : " AND CodeTarafHesab not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")} )
                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1
                        Where date_regm between @FromDate and @ToDate and IsEbtal=0 {(!defaultCustomerCodeflag ? " AND Code_Tarafh=" + currentCustomerCode.ToString() : " AND Code_Tarafh not in(" + (DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true) == "" ? "0" : DataAccess.GetAllDataOfColumn(datasetCustomerCode, "Code", true)) + ")")}
                        and (State in (Select Code From FactorTypes Where CodeMoadel=1) or (State in (Select Code From FactorTypes Where CodeMoadel=20) and Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=factor.Code and SalMali=factor.SalMali)))
                        and CodeHsSanad is null and SaleSystemCode=5 and CodeUserInsert={(global::Utils.TextExtensions.NullIf(UserCode, "null"))}";
                    // AccDocumentCode reads the code the insert left on AnHsdocument, so this must
                    // run before the reset below.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccDocumentCode = AnHsdocument.Code, TrsDocumentCode = TrsSanad.Code, param.FromDate, param.ToDate });
                    // Resetting the code lets the same object be inserted again as the next pass's
                    // document.
                    AnHsdocument.Code = -1;
                    AnHsdocument.Artikle.Clear();
                }
            }
            else if (j == 0)
                throw new Exception("هیچ سندی جهت صدور سند حسابداری وجود ندارد");
        }
        // Returns the result of the last assignment, usually the final pass's accounting insert. A
        // later pass with nothing to post leaves the previous value.
        return returnValue;
    }
    #endregion
}
