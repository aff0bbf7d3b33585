/*
 * Closes out one user's shop-mode sales for a date range by turning unposted sale invoices and
 * their payments into a single accounting document. Invoice lines are summed per product and sale
 * center, and the run can be refused when stock at the end date is negative. One sale document is
 * then built per sale center, and the accounting articles of all centers gather in a shared list.
 * Cash, cheque and bank payment rows become one treasury document whose accounting articles are
 * merged in. The combined accounting document is inserted, and its code is finally stamped onto
 * the treasury document and the invoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public class SaleServices : BaseService
    {
        /// <summary>
        /// costumercode selects the party account whose invoices are posted. issuerTafsilCode
        /// replaces a missing party account number, so when both are equal, parties with no account
        /// number are included. cashDeskCode, when given, replaces the cash desk read from each
        /// payment's sale model. ToDateime dates the produced documents, while FromDateime only
        /// bounds the queries. Returns the ResultModel of the last step that ran, or of the first
        /// step that failed.
        /// </summary>
        private async System.Threading.Tasks.Task<ResultModel> SaveMeldevikSystemSaleAsync(
          SqlConnection connection,
          long? costumercode,
          long UserCode,
          DateTime FromDateime,
          DateTime ToDateime,
          short fiscalYear,
          long? cashDeskCode = null,
          long? issuerTafsilCode = null)
        {
            // Accumulates articles from both the per-center sale documents and the treasury
            // document, so one accounting document covers the whole closing.
            HsDocument accDocumentSale = new HsDocument();
            // Supplies @FromDate and @ToDate to every invoice and payment query and again to the
            // final update, so all of them cover the same range.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            ResultModel returnValue = new ResultModel();
            long baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            // A single sale document object is reused for every sale center; only Details,
            // SlCenter and Anbar change between centers.
            AnDocument Ansanad = new AnDocument()
            {
                Salmali = fiscalYear.ToLong()
            };
            Ansanad.Date = ToDateime;
            // SetChildAsync below loads this type's details, including CustomerMoain, which each
            // payment article later uses as its source account.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.Sale.ToInt(), connection);
            Ansanad.IssuerUserCode = UserCode.ToInt();
            // Resolves the party whose account number equals costumercode; 0 is passed as the
            // fallback to ToLong.
            Ansanad.Customer.Code = (await connection.GetSqlResultAsync("Select Code From TarafH Where Hesab_No=" + costumercode.ToLong())).ToLong(0);
            Ansanad.Summery = "";
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            // Each row is one product, unit, store, service flag, product id, name, part and sale
            // center. Amounts are multiplied by Zarib_Arz, so they are already in base currency.
            // Khales is the total minus the discount plus both charges. Fi is the average unit
            // price: rows of 2 units for 200 and 3 units for 300 give 500 / 5 = 100, and zero
            // quantity gives 0 rather than a division error. The IsNull on Hesab_No applies the
            // party rule described above.
            var sqlCommand = @$" 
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
                      ,ProductId = Rz.Shenaseh + ISNULL('-' + CAST(Rz.CodePartProperty as varchar), '')
                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)
                      ,CodePart = Rz.CodePartProperty
                      ,SaleCenterCode = Rz.Code_SL_Centers
                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) 
                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala 
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Rz.State 
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.datem between @FromDate and @ToDate
                   AND Rz.CodeMoadel IN (1,20) and SaleSystemCode in (5,6) and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                   And IsNull(Tar.Hesab_No,{(issuerTafsilCode.ToLong())})={(costumercode.ToLong())} 
                   AND Ft.SabtSanad = 1
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers 
            ";

            // Built once, because it is used both after the center loop and for the final insert.
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);

            var dataset = await connection.RunGetTempDataSetAsync(sqlCommand, param);
            // محاسبه جمع گرد به صورت جداگانه برای اضافه شدن به حسابداری مشتری در نخستین سطر سند
            sqlCommand = @$"               select 
   					sum(isnull(f.RoundAmount,0))
   				from factor f
   				inner join FactorTypes ty on ty.Code = f.State
   				INNER JOIN TarafHV Tar ON Tar.Code=f.Code_Tarafh
   				where datem between @FromDate and @ToDate and ty.CodeMoadel in (1,20) and SaleSystemCode in (5,6) and sabtSanad = 1 and CodeUserInsert={UserCode} and CodeHsSanad is null and f.SalMali = {LoginInfo.CurrentYear}
   				And IsNull(Tar.Hesab_No,{(issuerTafsilCode.ToLong())})={(costumercode.ToLong())} ";
            // Rounding is summed per invoice rather than per line, so it cannot be spread over the
            // grouped rows and is handled as a single amount.
            var sumRound = (await connection.RunGetSqlResultAsync(sqlCommand, param)).ToDecimal(0);
            // With no sale lines the sale part is skipped, but payments are still processed, which
            // yields a treasury-only document.
            if (dataset.Count > 0)
            {
                // --- ایندکس‌های ردیف‌ها رو به تفکیک مرکز فروش گروه‌بندی می‌کنیم ---
                //  کلید: Code_SL کد مرکز فروش (Code_SL صفر یعنی بدون مرکز)
                //  مقدار: لیست ایندکس ردیف‌هایی که متعلق به آن مرکز هستند
                var rowsByCenter = new Dictionary<long, List<int>>();
                // This first pass checks every row before any document is built, so a stock
                // failure returns with nothing inserted.
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    long anbarCode = dataset.GetFieldValue("Code_Anbar", i).ToLong();
                    long unitCode = dataset.GetFieldValue("CodeUnit", i).ToLong();
                    long productCode = dataset.GetFieldValue("CodeKala", i).ToLong();
                    string productId = dataset.GetFieldValue("ProductId", i).ToString();
                    string productName = dataset.GetFieldValue("ProductName", i).ToString();

                    // === گام ۱: بررسی اینکه منفی بودن موجودی کالا در انبار مجاز هست یا نه
                    bool allowNegativeRemain = (await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" })).Data.ToBool();
                    if (allowNegativeRemain.Not())
                    {
                        // موجودی انبار کالا را با درنظر گرفتن عملکرد قبل و طبقه بندی قیمت مورد نظر محاسبه می کنیم
                        decimal storeStock = await GetProductStockAsync(productCode, productId, unitCode, anbarCode, ToDateime.GetPersianDate(), "", connection);
                        if (storeStock < 0)
                        {
                            // در صورتيکه موجودي انبار از حد مجاز کمتر باشد 
                            if (dataset.GetFieldValue("IsServices", i).ToString().ToLower() != "true")
                            {
                                // اگر کالا خدمت نباشد و مقدار مربوطه منفي گردد بايد ترند و پيغام هشدار‌ دهنده مبني بر عدم كفايت موجودي كالا در انبار نمايش داده شود
                                string storeName = (await connection.RunGetSqlResultAsync("SELECT Name FROM Anbar WHERE Code=" + anbarCode)).ToStringEmpty();
                                returnValue.Result = false;
                                returnValue.ErrorMessage.Add(string.Format(_translate.Format_Inventory_Stock_NotEnoughPos, productName, storeName));
                                return returnValue;
                                // و اگر کالا خدمت باشد باید از آن صرفنظر گردد 
                            }
                        }
                    }

                    // کد مرکز فروش همین ردیف برای گروه‌بندی بر اساس مرکز فروش
                    long saleCenterCode = dataset.GetFieldValue("SaleCenterCode", i).ToLong();
                    // Rows are grouped by sale center, and each group becomes its own sale
                    // document in the loop below.
                    if (!rowsByCenter.TryGetValue(saleCenterCode, out List<int> indexes))
                    {
                        indexes = new List<int>();
                        rowsByCenter[saleCenterCode] = indexes;
                    }
                    indexes.Add(i);
                }

                // گرد در ابتدا برای اولین سند ایجاد می گردد
                var accArticleList = new List<HsArtikle>();
                // Only the first group enumerated receives sumRound, so the rounding total is
                // posted exactly once.
                bool isFirstCenter = true;
                foreach (var centerGroup in rowsByCenter)
                {
                    // Clearing the details keeps each center's document from carrying rows of
                    // earlier centers; after the loop, Details holds only the last center's rows.
                    Ansanad.Details.Clear();
                    // مرکز فروش این گروه رو توی سند کاربر ست می‌کنیم تا در ادامه همین کد (با همون ساختار قبلی) مرکز فروش رو مدیریت کنه
                    Ansanad.SlCenter.Code = centerGroup.Key;

                    foreach (int i in centerGroup.Value)
                    {
                        // The store is overwritten for each row, so the document keeps the store
                        // of the last row in the group.
                        Ansanad.Anbar.Code = dataset.GetFieldValue("Code_Anbar", i).ToLong();
                        long unitCode = dataset.GetFieldValue("CodeUnit", i).ToLong();
                        long productCode = dataset.GetFieldValue("CodeKala", i).ToLong();

                        var Artikl = new SaleDocumentArtiklDto();
                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        Artikl.ZaribTabdil = dataset.GetFieldValue("ZaribTabdil", i).ToDecimal(-1);
                        Artikl.SumPrice = dataset.GetFieldValue("SumMablagh", i).ToDecimal(-1);
                        Artikl.Qty = dataset.GetFieldValue("QtyOut", i).ToDecimal(-1);
                        Artikl.Takhfif = dataset.GetFieldValue("Takhfif_Riz", i).ToDecimal(-1);
                        Artikl.Tax = dataset.GetFieldValue("Avarez", i).ToDecimal(-1);
                        Artikl.Toll = dataset.GetFieldValue("Maliyat", i).ToDecimal(-1);
                        // Base currency is used because the query already applied the conversion
                        // factor.
                        Artikl.Currency.Code = baseCurrencyCode;
                        Ansanad.Details.Add(Artikl);
                    }

                    // اگر کد مرکز فروش دارای بودن موارد واریز حساب صفر باشد
                    Ansanad.SlCenter.Tafsil = new HsTafsil();
                    if (Ansanad.SlCenter.Code > 0) await Ansanad.SlCenter.SetChildAsync(connection);

                    // سند حسابداری مربوط به اسناد فروش شعب برای هر مرکز فروش به صورت جداگانه صادر می گردد
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, isFirstCenter ? sumRound : 0, accArticleList);
                    if (returnValue.Result.Not()) return returnValue;
                    isFirstCenter = false; 
                }

                // Detail levels are set once, over the articles of all centers together.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentSale.Artikle.AddRange(accArticleList);

            }

            // The treasury document uses the sale document's fiscal year and the end date without
            // its time part.
            TrsDocument TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date.Date;
            List<PayReceiveArticleParamModel> payReceiveArticleList = new List<PayReceiveArticleParamModel>();


            sqlCommand = @$" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{(issuerTafsilCode.ToLong())})={(costumercode.ToLong())}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   
                   and fc.salmali={LoginInfo.CurrentYear}
                   and ft.sabtsanad = 1
                 Group By m.CashDeskCode
            ";
            // One row is returned per sale-model cash desk. For example, desks with 500 and 300
            // give two receive articles; a given cashDeskCode sends both to that desk, but they
            // stay as separate articles.
            var CashAmount = await connection.GetTempDataSetAsync<TrsCashDeskAmount>(sqlCommand, param);
            foreach (var item in CashAmount)
            {
                PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                // Every payment kind is recorded as a receipt from the resolved customer; only
                // TrsType and the extra fields differ between the three loops.
                payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receive;
                payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = item.Amount;
                payReceiveArticle.CashDeskCode = cashDeskCode ?? item.CashDeskCode;
                payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber;
                payReceiveArticleList.Add(payReceiveArticle);
            }

            //  چک هاي دريافتي
            sqlCommand = @$" 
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
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{(issuerTafsilCode.ToLong())})={(costumercode.ToLong())}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) 
                   and ft.sabtsanad = 1";
            dataset = await connection.RunGetTempDataSetAsync(sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 2;
                    payReceiveArticle.Price = dataset.GetFieldValue("Mablagh", i).ToDecimal(-1);
                    // A missing sale-model desk arrives as empty text before conversion, unless
                    // cashDeskCode overrides it.
                    payReceiveArticle.CashDeskCode = cashDeskCode ?? dataset.GetFieldValue("CashDeskCode", i).ToStringEmpty().ToLong(-1);
                    payReceiveArticle.TrackingCode = dataset.GetFieldValue("CodePeigiri", i).ToStringEmpty();
                    payReceiveArticle.TrackingDate = dataset.GetFieldValue("TrackingDate", i).ToDateTime()?.GetSystemDate();
                    payReceiveArticle.ChequeBankName = dataset.GetFieldValue("NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber;

                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            //  واريز به حساب کارکرد بانک
            sqlCommand = @$"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{(issuerTafsilCode.ToLong())})={(costumercode.ToLong())}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))
                   and ft.sabtsanad = 1
                 GROUP BY P.CodeBank, P.NameBank 
            ";
            dataset = await connection.RunGetTempDataSetAsync(sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    PayReceiveArticleParamModel payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 1;
                    payReceiveArticle.Price = dataset.GetFieldValue("Mablagh", i).ToDecimal(-1);
                    payReceiveArticle.BankCode = dataset.GetFieldValue("CodeBank", i).ToLong(-1);
                    payReceiveArticle.ChequeBankName = dataset.GetFieldValue("NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // The treasury document is inserted before the accounting document so that its
            // accounting articles can be merged in. With no payments this whole step is skipped.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
                HsDocument HsTrsdocument = new HsDocument();
                // The articles are mapped and then validated, and a failure in either validation
                // or insertion returns before any accounting document is written.
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (returnValue.Result.Not()) return returnValue;
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (returnValue.Result.Not()) return returnValue;
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                // HsTrsdocument is filled by the insert call and contributes its articles to the
                // combined document.
                accDocumentSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            if (accDocumentSale.Artikle.Count > 0)
            {
                // Articles are sorted by the Bastankar amount and then by the Moain code, which
                // fixes the article order of the merged document.
                accDocumentSale.Artikle = accDocumentSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                accDocumentSale.SalMali = LoginInfo.CurrentYear;
                // Details is non-empty whenever any sale line existed, because every center group
                // has at least one row; otherwise the document is marked as treasury-only.
                accDocumentSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs"; // مشخص می گردد که سند حاصل از جمع همه صندوق های فروش است این مقدار درسند فروش همچنین  سند بستن صندوق انجام شده است
                accDocumentSale.SaderKonandeh = LoginInfo.UserName;
                accDocumentSale.CodeSanadType = 1;
                accDocumentSale.Doc_DateM = Ansanad.Date.Date;
                accDocumentSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد فروش") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");
                // A branch code of zero or less is stored as -1.
                accDocumentSale.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong() <= 0 ? -1 : LoginInfo.BranchCode.ToLong();
                // The code starts at -1, and the update below reads accDocumentSale.Code again
                // after the insert.
                accDocumentSale.Code = -1;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentSale);
                if (returnValue.Result.Not()) return returnValue;
                if (returnValue.Result)
                {
                    // Links the treasury document to the accounting document and marks the
                    // matching invoices with that code and Gatee=1. The date, fiscal-model and
                    // user filters repeat the earlier selects, and the CodeHsSanad filter in those
                    // selects keeps these invoices out of later runs. When the party and issuer
                    // codes are equal, invoices whose party has no account number are marked too,
                    // mirroring the IsNull filter in the selects.
                    sqlCommand = @$" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = @AccDocumentCode 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1
                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (1,20) and sabtsanad = 1)
                          {(costumercode == issuerTafsilCode ? $" and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No={issuerTafsilCode})" : $" and Code_TarafH in (Select Code From TarafH Where Hesab_No={costumercode})")}
                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert=" + UserCode.NullIf("null");
                    // FromDate and ToDate come from the same param object, so the update covers
                    // exactly the range that was read.
                    await connection.RunExecuteCommandAsync(sqlCommand, new { AccDocumentCode = accDocumentSale.Code, TrsDocumentCode = TrsSanad.Code, param.FromDate, param.ToDate });
                }
            }
            // Reached on success, or with the initial ResultModel when there were neither sale
            // lines nor payments.
            return returnValue;
        }

    }
}
