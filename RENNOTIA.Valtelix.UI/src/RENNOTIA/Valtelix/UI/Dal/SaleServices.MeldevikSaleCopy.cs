/*
 * Turns one user's unposted sale invoices for one customer account over a date range into
 * accounting and treasury entries. SaveMeldevikSystemSaleAsync first checks stock for every
 * grouped sale row. It then builds accounting articles per sale center and collects payments of
 * three kinds into a treasury document, whose accounting articles join the same list. The combined
 * articles are inserted as one accounting document, and only after that insert succeeds are the
 * treasury document and the matching invoices updated to point at it. Every step shares one
 * connection, and the method returns at the first step that reports failure.
 */
using Dto.Sl;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Features.HsDocuments.Queries.GetHsDocument;
using RENNOTIA.Valtelix.Application.Features.Sales.Commands.MeldevikSystem;
using RENNOTIA.Valtelix.Application.Features.Sales.Commands.ForwardToAcc;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.UI.Minify;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Processors;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        #region Meldevik System
        /// <summary>
        /// Builds and inserts one accounting document for the invoices entered by UserCode between
        /// FromDateime and ToDateime for the customer account costumercode. Year filters in the SQL
        /// use LoginInfo.CurrentYear, while fiscalYear only sets the sale document's Salmali. When
        /// cashDeskCode is given, it replaces the cash desk that the treasury rows would otherwise
        /// take from each invoice's sale model.
        /// </summary>
        private async Task<ResultModel> SaveMeldevikSystemSaleAsync(SqlConnection connection, long? costumercode, long UserCode, DateTime FromDateime, DateTime ToDateime, short fiscalYear, long? cashDeskCode = null)
        {
            HsDocument accDocumentSale = new HsDocument();
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            // The DefaultCustomer key gives a TarafH Code. Its Hesab_No is read next so that
            // account numbers can be compared with costumercode.
            var defaultCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')")).ToLong(-1);
            var defaultCustomerSl = (await DataAccess.GetSqlResultAsync(connection, "Select Hesab_No From TarafH Where Code=" + defaultCode)).ToLong();
            ResultModel returnValue = new ResultModel();
            var baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            AnDocument Ansanad = new AnDocument();
            Ansanad.Salmali = fiscalYear.ToLong(-1);
            Ansanad.Date = ToDateime;
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync((int)EnumManager.DocumentTypeParentCode.Sale, connection);
            // An account number other than the default customer's is mapped to a TarafH Code
            // through Hesab_No. A null costumercode also takes this branch, because null never
            // equals a value, and it is passed as -1. The default customer reuses defaultCode
            // directly.
            if (costumercode != defaultCustomerSl) Ansanad.Customer.Code = (await DataAccess.GetSqlResultAsync(connection, "Select Code From TarafH Where Hesab_No=" + costumercode.ToLong(-1))).ToLong();
            else Ansanad.Customer.Code = defaultCode;
            Ansanad.Summery = "";
            // These calls load the related records for the codes just set. The sale type's
            // CustomerMoain is read later for every treasury row.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            // Returns one row per product, unit, store, part property and sale center. Amounts are
            // converted by Zarib_Arz before summing, so a SumMablagh of 100 with Zarib_Arz 2 adds
            // 200. Fi divides the converted total by the absolute quantity, so 200 over 4 units
            // gives 50; it falls back to 0 when the quantity sum is 0. The IsNull on Tar.Hesab_No
            // makes parties with no account number count as the default customer, so they match
            // only when costumercode equals that default account.
            var sqlCommand = $" \r\n                SELECT CodeKala = Rz.Code_Kala\r\n                      ,CodeUnit = Ka.Unit\r\n                      ,ZaribTabdil = 1\r\n                      ,Rz.Code_Anbar\r\n                      ,SumMablagh = SUM(SumMablagh * Zarib_Arz)\r\n                      ,QtyOut = SUM(ABS(QtyMain))\r\n                      ,QtyIn = 0\r\n                      ,Takhfif_Riz = SUM(Takhfif_Riz * Zarib_Arz)\r\n                      ,Avarez = SUM(MablaghAvarez * Zarib_Arz)\r\n                      ,Maliyat = SUM(MablaghMaliyat * Zarib_Arz)\r\n                      ,Khales = SUM(SumMablagh * Zarib_Arz) - SUM(Takhfif_Riz * Zarib_Arz) + SUM(MablaghAvarez * Zarib_Arz) + SUM(MablaghMaliyat * Zarib_Arz)\r\n                      ,Fi = CASE \r\n                                WHEN SUM(ABS(QtyMain)) = 0 THEN 0 \r\n                                ELSE (SUM(SumMablagh * Zarib_Arz)/SUM(ABS(QtyMain)) ) \r\n                            END\r\n                      ,Ka.IsServices\r\n                      ,ProductId = Rz.Shenaseh + ISNULL('-' + CAST(Rz.CodePartProperty as varchar), '')\r\n                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)\r\n                      ,CodePart = Rz.CodePartProperty\r\n                      ,SaleCenterCode = Rz.Code_SL_Centers\r\n                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) \r\n                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh\r\n                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Rz.State \r\n                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty\r\n                 WHERE Rz.datem between @FromDate and @ToDate\r\n                   AND Rz.CodeMoadel IN (1,20) and SaleSystemCode in (5,6) and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}\r\n                   And IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} \r\n                   AND Ft.SabtSanad = 1\r\n                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty,Rz.Code_SL_Centers \r\n            ";
            var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            // Only FromDate and ToDate are bound from param. The user, year and account values are
            // already written into the command text.
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            // Sums the invoice-level RoundAmount over the same invoice filter. The total is
            // applied only once to the sale articles further down.
            sqlCommand = $"               select \r\n   \t\t\t\t\tsum(isnull(f.RoundAmount,0))\r\n   \t\t\t\tfrom factor f\r\n   \t\t\t\tinner join FactorTypes ty on ty.Code = f.State\r\n   \t\t\t\tINNER JOIN TarafHV Tar ON Tar.Code=f.Code_Tarafh\r\n   \t\t\t\twhere datem between @FromDate and @ToDate and ty.CodeMoadel in (1,20) and SaleSystemCode in (5,6) and sabtSanad = 1 and CodeUserInsert={UserCode} and CodeHsSanad is null and f.SalMali = {LoginInfo.CurrentYear}\r\n   \t\t\t\tAnd IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} ";
            var sumRound = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, param)).ToDecimal();
            // With no sale rows, no sale articles are built, and the document can still be made
            // from payments alone.
            if (dataset.Count > 0)
            {
                var rowsByCenter = new Dictionary<long, List<int>>();
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var anbarCode = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong();
                    var unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong();
                    var productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong();
                    var productId = DataAccess.GetFieldValue(dataset, "ProductId", i).ToString();
                    var productName = DataAccess.GetFieldValue(dataset, "ProductName", i).ToString();
                    // Stock is read for the product identity and store at the Persian form of
                    // ToDateime. Every row is checked before any article is built, so a shortage
                    // stops the method before anything is written.
                    var storeStock = await GetProductStockAsync(productCode, productId, unitCode, anbarCode, ToDateime.GetPersianDate(), "", connection);
                    // A negative stock returns a failed result whose message names the product and
                    // the store read from Anbar. Later rows are not checked.
                    if (storeStock < 0)
                    {
                        var storeName = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT Name FROM Anbar WHERE Code=" + anbarCode)).ToStringEmpty();
                        returnValue.Result = false;
                        returnValue.ErrorMessage.Add(string.Format(_translate.Format_Inventory_Stock_NotEnoughPos, productName, storeName));
                        return returnValue;
                    }

                    var saleCenterCode = DataAccess.GetFieldValue(dataset, "SaleCenterCode", i).ToLong();
                    // Row indexes are grouped by SaleCenterCode, so each center gets its own pass
                    // through the sale article builder below.
                    if (!rowsByCenter.TryGetValue(saleCenterCode, out var indexes))
                    {
                        indexes = new List<int>();
                        rowsByCenter[saleCenterCode] = indexes;
                    }
                    indexes.Add(i);
                }

                var accArticleList = new List<HsArtikle>();
                var isFirstCenter = true;
                // Ansanad is reused for each center: its details are cleared and refilled. The
                // accounting articles of all centers gather in accArticleList.
                foreach (var centerGroup in rowsByCenter)
                {
                    Ansanad.Details.Clear();
                    Ansanad.SlCenter.Code = centerGroup.Key;
                    foreach (var i in centerGroup.Value)
                    {
                        // The store code is set from every row, so after the inner loop it holds
                        // the store of the group's last row.
                        Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong();
                        var unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong();
                        long productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong();

                        var Artikl = new SaleDocumentArtiklDto();
                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        Artikl.ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1);
                        Artikl.SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1);
                        Artikl.Qty = DataAccess.GetFieldValue(dataset, "QtyOut", i).ToDecimal(-1);
                        Artikl.Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1);
                        Artikl.Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1);
                        Artikl.Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1);
                        // All amounts were converted by Zarib_Arz in the query, so each detail is
                        // marked with the base currency, and ZaribTabdil is the constant 1
                        // selected there.
                        Artikl.Currency.Code = baseCurrencyCode;
                        Ansanad.Details.Add(Artikl);
                    }

                    // The center's Tafsil is replaced before reloading, and reloading happens only
                    // for a positive center code. A zero or negative code keeps the empty Tafsil.
                    Ansanad.SlCenter.Tafsil = new HsTafsil();
                    if (Ansanad.SlCenter.Code > 0) await Ansanad.SlCenter.SetChildAsync(connection);
                    // sumRound goes only with the first center and 0 with the rest, so the
                    // rounding total enters the articles once however many centers there are.
                    // accArticleList is passed in and is later the only source of sale articles
                    // for the document.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, isFirstCenter ? sumRound : 0, accArticleList);
                    if (returnValue.Result.Not()) return returnValue;
                    isFirstCenter = false;
                }

                // Tafsil levels are set once over the articles of all centers, before they join
                // the document.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentSale.Artikle.AddRange(accArticleList);
            }

            // The treasury document takes the sale document's year and date, which are fiscalYear
            // and ToDateime.
            TrsDocument TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;
            var payReceiveArticleList = new List<PayReceiveArticleParamModel>();
            // Payment rows of kind 1 are summed per CashDeskCode of the invoice's sale model. The
            // left join lets invoices without a sale model fall into a null CashDeskCode group.
            // For CodeMoadel 20, only invoices that have payinfo rows of their own are included,
            // while CodeMoadel 1 invoices are taken as they are.
            sqlCommand = $" \r\n                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)\r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  \r\n                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode\r\n                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}\r\n                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 \r\n                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}\r\n                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   \r\n                   and fc.salmali={LoginInfo.CurrentYear}\r\n                   and ft.sabtsanad = 1\r\n                 Group By m.CashDeskCode\r\n            ";
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            foreach (var item in CashAmount)
            {
                var payReceiveArticle = new PayReceiveArticleParamModel();
                // Each treasury row is a receive from the sale document's customer against the
                // sale type's CustomerMoain.
                payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = item.Amount;
                // The caller's cashDeskCode, when given, overrides the sale model's desk for every
                // summed row.
                payReceiveArticle.CashDeskCode = cashDeskCode ?? item.CashDeskCode;
                payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber;
                payReceiveArticleList.Add(payReceiveArticle);
            }

            // Kind 2 rows are not grouped. Each payinfo row becomes its own treasury row carrying
            // its tracking code, tracking date and bank name.
            sqlCommand = $" \r\n                SELECT P.Mablagh\r\n                      ,P.TrackingDate\r\n                      ,P.CodePeigiri\r\n                      ,P.NameBank \r\n                      ,M.CashDeskCode\r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  \r\n                 left Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   \r\n                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}\r\n                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}\r\n                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}\r\n                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) \r\n                   and ft.sabtsanad = 1";
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    payReceiveArticle.TrsType = 2;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                    payReceiveArticle.CashDeskCode = cashDeskCode ?? DataAccess.GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong(-1);
                    payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                    // When ToDateTime yields null, the null-conditional call leaves TrackingDate
                    // null.
                    payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // Kind 3 rows are summed per bank code and bank name. Each sum becomes one treasury
            // row that carries BankCode instead of a cash desk.
            sqlCommand = $"\r\n                SELECT P.CodeBank\r\n                      ,MABLAGH = SUM(Mablagh)\r\n                      ,P.NameBank \r\n                  FROM sl_payinfo P WITH(NOLOCK) \r\n                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad \r\n                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State \r\n                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh\r\n                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)\r\n                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}\r\n                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}\r\n                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}\r\n                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))\r\n                   and ft.sabtsanad = 1\r\n                 GROUP BY P.CodeBank, P.NameBank \r\n            ";
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    var payReceiveArticle = new PayReceiveArticleParamModel();
                    payReceiveArticle.TrsOperationType = TrsOperationType.Receive;
                    payReceiveArticle.CustomerCode = Ansanad.Customer.Code;
                    payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                    // CodeNoeePardakht kinds 1, 2 and 3 map to TrsType 0, 2 and 1 respectively,
                    // each with its own translated summary.
                    payReceiveArticle.TrsType = 1;
                    payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                    payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1);
                    payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                    payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber;
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // The treasury document is built only when at least one payment row was found.
            if (payReceiveArticleList.Count > 0)
            {
                var trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
                HsDocument HsTrsdocument = new HsDocument();
                // HsTrsdocument starts empty and is handed to the insert below. Its accounting
                // articles are then added to the sale document.
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                // This checks returnValue from the validation call on the line above.
                if (returnValue.Result.Not()) return returnValue;
                // The treasury insert runs before the accounting document is inserted. If the
                // accounting insert fails later, the method returns without setting CodeHs_Sanad
                // on this treasury document.
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (returnValue.Result.Not()) return returnValue;
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                accDocumentSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            if (accDocumentSale.Artikle.Count > 0)
            {
                // Sorting by Bastankar, then by Moain code, puts sale and treasury articles into
                // one order regardless of which step produced them.
                accDocumentSale.Artikle = accDocumentSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                accDocumentSale.SalMali = LoginInfo.CurrentYear;
                // Ansanad.Details is non-empty only when sale rows existed, since each center
                // group has at least one row. This decides both SystemSanad and which translated
                // summary is used.
                accDocumentSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                accDocumentSale.SaderKonandeh = LoginInfo.UserName;
                accDocumentSale.CodeSanadType = 1;
                accDocumentSale.Doc_DateM = Ansanad.Date;
                accDocumentSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد فروش") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");
                // A branch code that converts to 0 or less is stored as -1.
                accDocumentSale.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);
                // Code is set to -1 before the insert. The Code read after the insert is what
                // links the treasury document and the invoices below.
                accDocumentSale.Code = -1;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentSale, "", false);
                if (returnValue.Result.Not()) return returnValue;
                if (returnValue.Result == true)
                {
                    // Two statements run as one batch. The first links the treasury document to
                    // the new accounting document, and the second sets CodeHsSanad and Gatee=1 on
                    // matching invoices. The invoice update selects states through FactorTypes
                    // with the same CodeMoadel and sabtsanad filter as the selects.
                    var cond = $" \r\n                        UPDATE Trs_SanadS \r\n                           SET CodeHs_Sanad = @AccDocumentCode \r\n                         WHERE Code = @TrsDocumentCode \r\n                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1\r\n                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (1,20) and sabtsanad = 1)\r\n                          ";
                    // date holds the customer filter and leaves its subquery parenthesis open for
                    // the next line to close. For the default customer, it matches parties whose
                    // Hesab_No is null or equal to the default account, mirroring the IsNull in
                    // the selects. Otherwise, a costumercode of 5005, for example, gives
                    // Hesab_No=5005.
                    var date = (costumercode == defaultCustomerSl) ? $" and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No={defaultCustomerSl}" : $" and Code_TarafH in (Select Code From TarafH Where Hesab_No={costumercode}";
                    // CodeHsSanad is null keeps invoices that were already posted from being
                    // relinked. The date range compares datem as the selects above do.
                    sqlCommand = $"{cond}{date})\r\n                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert=" + UserCode.NullIf("null");
                    // FromDate and ToDate are bound again because this batch uses them alongside
                    // the two document codes.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccDocumentCode = accDocumentSale.Code, TrsDocumentCode = TrsSanad.Code, FromDate = param.FromDate, ToDate = param.ToDate });
                }
            }

            // Returns the accounting insert's result when a document was inserted. Otherwise it
            // returns the result of the last step that ran, or the initial ResultModel when no
            // sale or payment rows were found.
            return returnValue;
        }
        #endregion
    }
}
