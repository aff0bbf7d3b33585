/*
 * Posts a closing batch of purchase records for one user, one customer account and one date range.
 * Item lines become an inventory purchase document, and its accounting articles are built
 * separately for each sale center. Cash, cheque and bank payment rows become one treasury payment
 * document. Both sets of accounting articles go into a single accounting document. The source
 * invoice and treasury rows are then stamped with that document's code so the filtered queries
 * skip them later. Every step shares the same open SqlConnection, and the method returns the first
 * failed ResultModel it gets.
 */
using Mapster;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.ViewModels.Common;
using System.Data;
using System.Linq;
using System.Text.Json.Nodes;
using Utils;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        #region Private methods

        private async Task<ResultModel> SaveMeldevikSystemPurchaseAsync(SqlConnection connection, long? costumercode, long UserCode, DateTime FromDateime, DateTime ToDateime, short fiscalYear, long? cashDeskCode = null)
        {

            // Collects the accounting articles from the purchase part and from the treasury part,
            // so both end up in one accounting document at the end.
            var accDocumentReturnSale = new HsDocument();

            // Keeps the date range so the final update command can reuse param.FromDate and
            // param.ToDate.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };

            // Reads the configured default customer's TarafH code from a database key.
            long defaultCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')")).ToLong(-1);
            // Turns that code into the default customer's account number. All later customer
            // filters compare against this number.
            long defaultCustomerSl = (await DataAccess.GetSqlResultAsync(connection, "Select Hesab_No From TarafH Where Code=" + defaultCode)).ToLong();

            var returnValue = new ResultModel();
            var baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            #region add sale document

            var Ansanad = new AnDocument();
            // The fiscal year comes from the argument, but the SQL filters and the accounting
            // document use LoginInfo.CurrentYear instead.
            Ansanad.Salmali = fiscalYear.ToLong(-1);
            Ansanad.Date = ToDateime;
            // Uses the top document type under the Purchase parent. SetChildAsync then loads its
            // details, including the CustomerMoain used by the treasury articles.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(((int)DocumentTypeParentCode.Purchase).ToInt(-1), connection);
            // For example, if costumercode equals defaultCustomerSl, the stored defaultCode is
            // used directly. Any other account number is looked up in TarafH to find its party
            // code.
            Ansanad.Customer.Code = costumercode != defaultCustomerSl ? (await DataAccess.GetSqlResultAsync(connection, "Select Code From TarafH Where Hesab_No=" + costumercode.ToLong(-1))).ToLong() : defaultCode;
            Ansanad.Summery = "";
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);


            // Builds one row per product, unit, warehouse, part property and sale center. Amounts
            // are multiplied by Zarib_Arz before summing. Quantities use ABS, so every line counts
            // as incoming. Khales is the net amount: for example, 1000 sum − 100 discount + 30
            // Avarez + 60 Maliyat = 990. Fi guards against division by zero when the summed
            // quantity is 0. Only lines not yet linked to an accounting document (CodeHsSanad is
            // null) are picked up.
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
                   AND CodeMoadel IN (2) and SaleSystemCode in (5,6) and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                   And IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} 
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers 
            ";

            // The same AccountingServices instance later sets tafsil levels and inserts the final
            // accounting document.
            var accountingServices=new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            // Only FromDate and ToDate are bound as parameters. The user, year and customer values
            // are written into the SQL text.
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { FromDate = FromDateime, ToDate = ToDateime });

            if (dataset.Count > 0)
            {
                // Maps each sale center code to the indexes of its rows. The rows then go into the
                // accounting articles one center at a time.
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

                // The same Ansanad object is reused for each center. Its details and center are
                // reset on each pass, while the customer, type and date stay the same.
                foreach (var centerGroup in rowsByCenter)
                {
                    // Clearing the details stops articles from an earlier center from being
                    // counted again under this center.
                    Ansanad.Details.Clear();
                    Ansanad.SlCenter.Code = centerGroup.Key;

                    foreach (int i in centerGroup.Value)
                    {
                        Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong(-1);
                        long unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                        long productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);

                        // Builds one purchase line from each grouped row, with its amounts already
                        // in the base currency.
                        var Artikl = new SaleDocumentArtiklDto();
                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        // ZaribTabdil is fixed at 1 by the query, so quantities stay in the
                        // product's own unit.
                        Artikl.ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1m);
                        Artikl.SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1m);
                        Artikl.Qty = DataAccess.GetFieldValue(dataset, "QtyIn", i).ToDecimal(-1m);
                        Artikl.Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1m);
                        // The query's Avarez column feeds Tax and its Maliyat column feeds Toll.
                        Artikl.Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1m);
                        Artikl.Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1m);
                        // Amounts were converted with Zarib_Arz in the query, so every line is
                        // tagged with the login's base currency.
                        Artikl.Currency.Code = baseCurrencyCode;

                        Ansanad.Details.Add(Artikl);
                    }

                    // Resets the tafsil so details loaded for the previous center do not carry
                    // over.
                    Ansanad.SlCenter.Tafsil = new HsTafsil();

                    // Center details are loaded only for a positive code, so rows without a real
                    // center keep the empty tafsil.
                    if (Ansanad.SlCenter.Code > 0)
                        await Ansanad.SlCenter.SetChildAsync(connection);

                    // The shared accArticleList is passed to every call, so the articles for all
                    // centers collect in one list used after the loop.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0m, accArticleList);

                    // A failure for any center ends the method before the treasury or accounting
                    // documents are created.
                    if (!returnValue.Result)
                        return returnValue;
                }

                // Tafsil levels are set once, on the combined article list, before it is merged
                // into the accounting document.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentReturnSale.Artikle.AddRange(accArticleList);
            }
            #endregion
            #region add receive/payment from customer
            // The treasury document takes its fiscal year and date from the purchase document, so
            // both refer to the same closing date.
            var TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;

            var payReceiveArticleList = new List<PayReceiveArticleParamModel>();

            #region Insert Cash treasury document
            // Cash payments (CodeNoeePardakht 1) are summed per cash desk, so each desk gives one
            // payment article.
            sqlCommand = $@"  
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (2)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";

            // Typed result: each item provides CashDeskCode and Amount.
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, new { FromDate = FromDateime, ToDate = ToDateime });

            foreach (var item in CashAmount)
            {
                var payReceiveArticle = new PayReceiveArticleParamModel();

                // Every treasury article here is a Payment to the purchase customer. It is posted
                // against the customer moain of the document type.
                payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Payment;
                payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = item.Amount;
                // A cashDeskCode argument sends all cash to one desk, even when the query grouped
                // it under several desks.
                payReceiveArticle.CashDeskCode = cashDeskCode ?? item.CashDeskCode;
                payReceiveArticle.Summery = _translate.GetValue("بابت پرداخت از صندوق بابت خرید");


                payReceiveArticleList.Add(payReceiveArticle);
            }
            #endregion

            #region Insert Cheque treasury document
            // Cheque payments (CodeNoeePardakht 2) are not grouped. Each cheque keeps its own
            // amount, tracking code, tracking date and bank name.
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
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (2)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                    ";

            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { FromDate = FromDateime, ToDate = ToDateime });

            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Payment;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    // TrsType 2 marks a cheque, against 0 for cash and 1 for bank in this method.
                    payReceiveArticle.TrsType = 2;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1m);
                    // The desk value is read as a string before conversion, because the left join
                    // to Sl_SaleModel can leave it null.
                    payReceiveArticle.CashDeskCode = cashDeskCode ?? DataAccess.GetFieldValue(dataset, "CashDeskCode",i).ToStringEmpty().ToLong(-1);
                    payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                    payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.GetValue("بابت پرداخت از صندوق بابت خرید");

                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }
            #endregion

            #region Insert treasury document for bank
            // Bank payments (CodeNoeePardakht 3) are summed per bank code and bank name, giving
            // one withdrawal article per bank.
            sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (2)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                 GROUP BY P.CodeBank, P.NameBank 
            ";

            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { FromDate = FromDateime, ToDate = ToDateime });

            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Payment;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 1;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1m);
                    payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1);
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.GetValue("بابت برداشت از بانک");
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }
            #endregion

            // A treasury document is created only when at least one cash, cheque or bank article
            // exists.
            if (payReceiveArticleList.Count > 0)
            {
                var trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);

                var HsTrsdocument = new HsDocument();

                // Converts the collected payment articles into treasury details before validation.
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
                // Validation runs first, so a failed check stops before anything is inserted.
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (!returnValue.Result) return returnValue;

                // HsTrsdocument receives the accounting articles produced by the treasury insert.
                // They are merged with the purchase articles below.
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (!returnValue.Result) return returnValue;

                // CodeAtfSanad is read after the insert, so the message shows the number given to
                // the new treasury document.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));

                accDocumentReturnSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            #endregion
            #region Insert Hesabdari document

            // No accounting document is written when neither the purchase part nor the treasury
            // part produced articles.
            if (accDocumentReturnSale.Artikle.Count > 0)
            {
                // Ascending order on Bastankar puts zero-credit (debit) articles first. For
                // example, a 0-credit line comes before a 500-credit line, and ties are sorted by
                // moain code.
                accDocumentReturnSale.Artikle = accDocumentReturnSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();

                accDocumentReturnSale.SalMali = LoginInfo.CurrentYear;
                // Details holds the last center's lines, so it is non-empty exactly when the
                // purchase query returned rows. The source and summary then name the sale system;
                // otherwise they name treasury.
                accDocumentReturnSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                accDocumentReturnSale.SaderKonandeh = LoginInfo.UserName;
                accDocumentReturnSale.CodeSanadType = ((int)Application.Enums.Accounting.AccDocumentType.Backup).ToInt(-1);
                accDocumentReturnSale.Doc_DateM = Ansanad.Date;
                accDocumentReturnSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد خرید") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");

                // A branch code of zero or less is stored as -1.
                accDocumentReturnSale.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);

                // Code starts at -1. The update below writes whatever Code holds after the insert.
                accDocumentReturnSale.Code = -1;

                // Any failure here returns before the invoices are stamped, so they stay eligible
                // for a later run.
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentReturnSale, "");
                if (!returnValue.Result) return returnValue;

                if (returnValue.Result)
                {
                    // Stamps the treasury document and the matching invoices with the accounting
                    // document code and sets Gatee=1. Because every select above requires
                    // CodeHsSanad is null, stamped invoices drop out of later runs. For the
                    // default customer, the customer filter also includes parties with a null
                    // Hesab_No, which matches the IsNull logic in the queries.
                    sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = {accDocumentReturnSale.Code} 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad={accDocumentReturnSale.Code} ,Gatee=1
                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (2))
                          "
                        + (costumercode == defaultCustomerSl ? " and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + defaultCustomerSl.ToLong(-1) : " and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + costumercode) + @")
                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert=" + Convert.ToString(UserCode.NullIf("null"));

                    // @TrsDocumentCode, @FromDate and @ToDate are bound from this object. The
                    // accounting code itself is written into the SQL text.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { HsDocumentCode = accDocumentReturnSale.Code, TrsDocumentCode = TrsSanad.Code, param.FromDate, param.ToDate });
                }

            }
            #endregion
            // Returns the result of the last step that ran. If nothing was inserted, this is the
            // result of the purchase articles, or a new ResultModel when there were no purchase
            // rows.
            return returnValue;
        }

        #endregion
    }
}
