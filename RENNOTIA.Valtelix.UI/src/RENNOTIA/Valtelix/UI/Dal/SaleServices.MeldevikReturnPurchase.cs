/*
 * Posts one user's unlinked return-purchase sale activity for one customer account and date range
 * into the books. Item rows are grouped by sale center, and each group is turned into accounting
 * articles that collect in one shared list. Payment rows are read in three queries (payment types
 * 1, 2 and 3) and become treasury receive articles, which are saved as one treasury document whose
 * accounting articles are merged in. The combined accounting document is inserted last. The
 * treasury document and the matching factor rows are then stamped with its code, so the
 * `CodeHsSanad is null` filters skip them on later runs. Any failed step returns its result at
 * once, and nothing after it runs.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain;
using RENNOTIA.Valtelix.Domain.Dtos.Account;
using RENNOTIA.Valtelix.Domain.Dtos.Treasury;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Logs;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Shared.Common.RestService.Services;
using RENNOTIA.Shared.Common.Services;
using RENNOTIA.Shared.Common.Services.SharedAttributs.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Utils;
using static RENNOTIA.Valtelix.Domain.Enums.Sale;
using static RENNOTIA.Valtelix.Domain.Enums.Treasury;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public class SaleServices : BaseService
    {
        private async Task<ResultModel> SaveMeldevikSystemReturnPurchaseAsync(SqlConnection connection, long? costumercode, long UserCode, DateTime FromDateime, DateTime ToDateime, short fiscalYear, long? cashDeskCode = null)
        {
            HsDocument accDocumentSale = new HsDocument();
            // The two dates are bound as SQL parameters here and reused by every query below and
            // by the final update.
            var param = new
            {
                FromDate = FromDateime,
                ToDate = ToDateime
            };

            long defaultCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')")).ToLong(-1);
            long defaultCustomerSl = (await DataAccess.GetSqlResultAsync(connection, "Select Hesab_No From TarafH Where Code=" + defaultCode)).ToLong();
            var returnValue = new ResultModel();
            var payReceiveArticleList = new List<PayReceiveArticleParamModel>();
            // Every sale article is created in this base currency, because the query below already
            // multiplies all amounts by Zarib_Arz.
            var BaseCurrencyCode = LoginInfo.BaseCurrencyCode;


            #region AccDocument

            AnDocument Ansanad = new AnDocument();
            Ansanad.Salmali = fiscalYear.ToLong(-1);
            Ansanad.Date = ToDateime;
            // The document type is the first one found under the ReturnPurchase parent code.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.ReturnPurchase.ToInt(-1), connection);
            // `costumercode` holds a Hesab_No, not a party code. If it matches the default
            // customer's Hesab_No, the default party code is used directly; otherwise the TarafH
            // code with that Hesab_No is looked up. A null `costumercode` compares as unequal, so
            // the lookup runs with -1.
            Ansanad.Customer.Code = costumercode != defaultCustomerSl ? (await DataAccess.GetSqlResultAsync(connection, $"Select Code From TarafH Where Hesab_No={costumercode.ToLong(-1)}")).ToLong() : defaultCode;
            Ansanad.Summery = "";

            // These are awaited before the treasury articles below read
            // `SanadType.CustomerMoain.Code` and `Customer.Code`.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);

            // One row is produced per product, unit, store, part and sale center. QtyOut is the
            // sum of absolute quantities, and Khales is gross minus discount plus the two levies.
            // Fi divides gross by quantity and guards against zero. `IsNull(Tar.Hesab_No,
            // defaultSl)` makes parties without an account number count as the default customer.
            // For example, if the default Hesab_No is 500, a null-account party matches when
            // `costumercode` is 500.
            string sqlCommand = $@" 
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
                      ,SaleCenterCode = Rz.Code_SL_Centers
                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) 
                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala 
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.datem between @FromDate and @ToDate
                   AND CodeMoadel IN (13) and SaleSystemCode in (5,6) and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                   And IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} 
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers 
            ";

            var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService , _taxService);

            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                // Row indexes are bucketed by sale center code so that each center is sent
                // separately to the article builder below.
                var rowsByCenter = new Dictionary<long, List<int>>();

                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    long saleCenterCode = DataAccess.GetFieldValue(dataset, "SaleCenterCode", i).ToLong(-1);

                    if (!rowsByCenter.TryGetValue(saleCenterCode, out var indexes))
                    {
                        indexes = new List<int>();
                        rowsByCenter[saleCenterCode] = indexes;
                    }

                    indexes.Add(i);
                }

                var accArticleList = new List<HsArtikle>();

                foreach (var centerGroup in rowsByCenter)
                {
                    // The same Ansanad is reused for every center, so its details are cleared
                    // first; otherwise one center's lines would also be posted under the next.
                    Ansanad.Details.Clear();
                    Ansanad.SlCenter.Code = centerGroup.Key;

                    foreach (var i in centerGroup.Value)
                    {
                        // Anbar is overwritten on each row, so after the loop it holds the store
                        // of the group's last row.
                        Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong(-1);

                        long unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                        long productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);

                        var Artikl = new SaleDocumentArtiklDto
                        {
                            SalMali = Ansanad.Salmali,
                            Product = { Code = productCode },
                            Unit = { Code = unitCode },
                            ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1),
                            SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1),
                            Qty = DataAccess.GetFieldValue(dataset, "QtyOut", i).ToDecimal(-1),
                            Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1),
                            Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1),
                            Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1),
                            Currency = { Code = BaseCurrencyCode }
                        };

                        Ansanad.Details.Add(Artikl);
                    }
                    // The Tafsil is reset so the previous center's value does not carry over; it
                    // is reloaded only for a positive center code.
                    Ansanad.SlCenter.Tafsil = new HsTafsil();
                    if (Ansanad.SlCenter.Code > 0)
                        await Ansanad.SlCenter.SetChildAsync(connection);

                    // accArticleList is passed in and read again after the loop, so articles from
                    // all center groups collect in this one list. The first failing group stops
                    // the whole method.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0.ToDecimal(), accArticleList);
                    if (returnValue.Result.Not()) return returnValue;
                }
                // Tafsil levels are set once, over the combined articles of all centers.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentSale.Artikle.AddRange(accArticleList);
            }

            #endregion

            #region References documents

            #region SetDocument

            // The treasury document shares the fiscal year and date of the sale document.
            TrsDocument TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;

            #endregion

            #region Cash

            // Payment amounts of type 1 are summed per cash desk under the same date, user,
            // customer and unlinked-invoice filters as the item query; cancelled invoices are
            // excluded through IsEbtal=0.
            sqlCommand = $@" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";
            // Each result row maps to one TrsCashDeskAmount and becomes one receive article with
            // TrsType 0.
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            foreach (var item in CashAmount)
            {
                payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                {
                    TrsOperationType = TrsOperationType.Receive,
                    CustomerCode = Ansanad.Customer.Code,
                    FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                    TrsType = (int)0,
                    Price = item.Amount,
                    CashDeskCode = cashDeskCode ?? item.CashDeskCode,
                    Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber,
                });
            }

            #endregion

            #region S_CheqeMoshtari

            // Type 2 payments are not grouped, so each payment row gives its own article with its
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
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   ";

            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = TrsOperationType.Receive,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = (int)2,
                        Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1),
                        CashDeskCode = cashDeskCode ??  DataAccess.GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong(-1),
                        TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty(),
                        TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate(),
                        ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty(),
                        Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber
                    });
                }
            }
            #endregion

            #region S_AmanatBankiMoshtari
            // Type 3 payments are summed per bank code and bank name and carry a BankCode instead
            // of a cash desk.
            sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (13)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                 GROUP BY P.CodeBank, P.NameBank 
            ";


            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = TrsOperationType.Receive,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = (int)1,
                        Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1),
                        BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1),
                        ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty(),
                        Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber
                    });
                }
            }

            #endregion

            #region Save TrsSanad

            // A treasury document is built only when at least one payment article exists.
            // Validation runs before the insert, and either failure returns before any accounting
            // document is written.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService , _taxService);
                HsDocument HsTrsdocument = new HsDocument();
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
               returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);

                if (returnValue.Result.Not()) return returnValue;

                // HsTrsdocument is passed in and its articles are read afterwards, so the treasury
                // insert leaves its accounting articles there for merging.
                returnValue =  await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (returnValue.Result.Not()) return returnValue;

                // The success message shows the treasury document's CodeAtfSanad.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                accDocumentSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }
            #endregion

            #endregion

            #region Save AccDocument

            // One accounting document holds both the sale articles and the treasury articles; if
            // both lists are empty, nothing is inserted and nothing is stamped.
            if (accDocumentSale.Artikle.Count > 0)
            {
                // Articles are ordered by Bastankar, then by Moain code.
                accDocumentSale.Artikle = accDocumentSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                accDocumentSale.SalMali = LoginInfo.CurrentYear;
                // Ansanad.Details holds only the last center group, which always has at least one
                // line. It is therefore non-empty exactly when sale rows were found, and this
                // picks "Sale" or "Trs" and the matching summary.
                accDocumentSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                accDocumentSale.SaderKonandeh = LoginInfo.UserName;
                accDocumentSale.CodeSanadType = 1;
                accDocumentSale.Doc_DateM = Ansanad.Date.Date;
                accDocumentSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد برگشت از خرید") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");
                // A branch code of zero or below is stored as -1.
                accDocumentSale.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);

                // The code is set to -1 before the insert; the update below reads
                // `accDocumentSale.Code` afterwards as the new document's code.
                accDocumentSale.Code = -1;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentSale);
                if (returnValue.Result.Not())
                    return returnValue;

                // The failure case has already returned, so this branch runs whenever the insert
                // succeeded.
                if (returnValue.Result)
                {
                    // Two statements run in one batch. The first links the treasury document to
                    // the accounting document. The second stamps CodeHsSanad and sets Gatee=1 on
                    // the factors matched by the same filters. For the default customer, the party
                    // filter also accepts a null Hesab_No, the same rule the queries apply through
                    // IsNull.
                    sqlCommand = $" " +
                              $" UPDATE Trs_SanadS " +
                              $"    SET CodeHs_Sanad = @AccDocumentCode " +
                              $"  WHERE Code = @TrsDocumentCode " +
                              $" Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1" +
                              $" Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (13))" +
                              $"   {(costumercode == defaultCustomerSl ? " and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + defaultCustomerSl.ToString() : " and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + costumercode.ToString())})" +
                              $"   and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert=" + UserCode.NullIf("null");

                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
                    {
                        AccDocumentCode = accDocumentSale.Code,
                        TrsDocumentCode = TrsSanad.Code,
                        param.FromDate,
                        param.ToDate
                    });
                }
            }
            #endregion
            // This returns the last step's result; when no articles were produced, it is the
            // ResultModel created at the start, unchanged.
            return returnValue;
        }
    }
}
