/*
 * Posts one user's unposted point-of-sale purchases and their payments for a customer and date
 * range as accounting entries. The purchase rows are grouped by sale center. Each group passes
 * through one reused inventory document and is turned into accounting articles. Cash, cheque and
 * bank payments then become one treasury document, and its accounting articles join the purchase
 * articles. One combined voucher is then inserted, and its code is written back onto the treasury
 * document and the matching invoices. Any failing step returns its ResultModel at once and skips
 * every later step.
 */
#region Using directives

using Microsoft.Data.SqlClient;

using RENNOTIA.Valtelix.Application.Enums.Accounting;

using RENNOTIA.Valtelix.Domain.Enums.Treasury;

using RENNOTIA.Valtelix.UI.Models;

using RENNOTIA.Valtelix.UI.Utils;

using Utils;

#endregion

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        /// <summary>
        /// costumercode is compared with defaultCustomerSl, a Hesab_No, so it is an account number
        /// and not a TarafH code. When cashDeskCode is given, it replaces the cash desk read from
        /// each cash and cheque payment row. The result is the last ResultModel produced, or the
        /// new one created below when no step ran.
        /// </summary>
        private async Task<ResultModel> SaveMeldevikSystemPurchaseAsync(SqlConnection connection, long? costumercode,
                                                                      long UserCode, DateTime FromDateime, DateTime ToDateime,
                                                                      short fiscalYear, long? cashDeskCode = null)
        {
            // Collects the accounting articles from both the purchase part and the treasury part,
            // and becomes the single voucher at the end.
            HsDocument accDocumentReturnSale = new HsDocument();
            // Supplies @FromDate and @ToDate to every query below and to the final UPDATE.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            // -1 is passed to ToLong as the fallback when the DefaultCustomer key gives no usable
            // value.
            var defaultCode = (await connection
                                            .GetSqlResultAsync(@"Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')"))
                                            .ToLong(-1);
            // The default customer's Hesab_No. Each query's IsNull(Tar.Hesab_No, ...) rule uses
            // it, so parties with no Hesab_No count as the default customer.
            var defaultCustomerSl = (await connection
                                           .GetSqlResultAsync($@"Select Hesab_No From TarafH Where Code={defaultCode}"))
                                           .ToLong();
            var returnValue = new ResultModel();
            // Each article gets the base currency, matching the SQL, which multiplies every amount
            // by Zarib_Arz before summing.
            var defaultCurrencyCode = this.LoginInfo.BaseCurrencyCode;
            AnDocument Ansanad = new AnDocument();
            Ansanad.Salmali = fiscalYear.ToLong(-1);
            // The document date is the end of the range. The treasury document and the voucher
            // take their date from here.
            Ansanad.Date = ToDateime;
            // The document type is the top type under the Purchase parent type.
            Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(((int)EnumManager.DocumentTypeParentCode.Purchase).ToInt(-1), connection);
            // For the default customer's Hesab_No, defaultCode is used directly. Any other number
            // is looked up in TarafH by Hesab_No.
            if (costumercode != defaultCustomerSl)
            {
                Ansanad.Customer.Code = (await connection.GetSqlResultAsync($@"Select Code From TarafH Where Hesab_No={costumercode.ToLong(-1)}")).ToLong();
            }
            else
                Ansanad.Customer.Code = defaultCode;
            Ansanad.Summery = "";

            // These calls fill in the referenced objects. The treasury rows below read
            // Ansanad.SanadType.CustomerMoain and Ansanad.Customer.Code only after they finish.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            //لیست خرید پوز
            var sqlCommand = @$" 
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

            // Uses the same dependencies as this service. It sets the tafsil levels after the
            // center loop and inserts the voucher at the end.
            AccountingServices accountingServices = new AccountingServices(_mediator,
                                                                        _httpContextAccessor,
                                                                        _talrozaService,
                                                                        _gheyasService,
                                                                        _tokenHelper,
                                                                        _translate,
                                                                        _keysunService,
                                                                        _taxService);
            // The query returns only rows with CodeHsSanad null, grouped by product, unit,
            // warehouse, product id, part and sale center. QtyIn sums ABS(QtyMain), and Fi divides
            // the summed amount by it, with a zero guard. Khales is amount minus discount plus
            // Avarez plus Maliyat. For example, 100 - 10 + 5 + 9 = 104.
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            #region خرید پوز
            // With no purchase rows, this part is skipped and only treasury entries can reach the
            // voucher.
            if (dataset.Count > 0)
            {
                // Maps each sale center code to the indexes of its rows, so every center gets its
                // own pass through GetAnDocumentHsArtiklsShopModeAsync. A code that fails
                // conversion falls under -1.
                var rowsByCenter = new Dictionary<long, List<int>>();

                for (var i = 0; i <= dataset.Count - 1; i++)
                {
                    var saleCenterCode = dataset.GetFieldValue("SaleCenterCode", i).ToLong(-1);
                    // The first row seen for a center creates its list. Indexes inside a list keep
                    // dataset order.
                    if (!rowsByCenter.TryGetValue(saleCenterCode, out var indexes))
                    {
                        indexes = new List<int>();
                        rowsByCenter[saleCenterCode] = indexes;
                    }

                    indexes.Add(i);
                }

                // The same list is passed to every center's call and is later copied into the
                // voucher.
                var accArticleList = new List<HsArtikle>();
                foreach (var centerGroup in rowsByCenter)
                {
                    // Ansanad is reused, so clearing Details keeps each center's document to its
                    // own rows. For example, centers 3 (rows 0, 2) and 7 (row 1) give one pass
                    // with two details, then one with a single detail.
                    Ansanad.Details.Clear();
                    Ansanad.SlCenter.Code = centerGroup.Key;

                    foreach (var i in centerGroup.Value)
                    {
                        // This is set inside the row loop, so after the loop Anbar holds the
                        // warehouse of the group's last row.
                        Ansanad.Anbar.Code = dataset.GetFieldValue("Code_Anbar", i).ToLong(-1);

                        var unitCode = dataset.GetFieldValue("CodeUnit", i).ToLong(-1);
                        var productCode = dataset.GetFieldValue("CodeKala", i).ToLong(-1);
                        SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto();
                        Artikl.SalMali = Ansanad.Salmali;
                        Artikl.Product.Code = productCode;
                        Artikl.Unit.Code = unitCode;
                        // ZaribTabdil is always 1 here, because the query selects it as a
                        // constant.
                        Artikl.ZaribTabdil = dataset.GetFieldValue("ZaribTabdil", i).ToDecimal(-1);
                        Artikl.SumPrice = dataset.GetFieldValue("SumMablagh", i).ToDecimal(-1);
                        Artikl.Qty = dataset.GetFieldValue("QtyIn", i).ToDecimal(-1);
                        Artikl.Takhfif = dataset.GetFieldValue("Takhfif_Riz", i).ToDecimal(-1);
                        Artikl.Tax = dataset.GetFieldValue("Avarez", i).ToDecimal(-1);
                        Artikl.Toll = dataset.GetFieldValue("Maliyat", i).ToDecimal(-1);
                        Artikl.Currency.Code = defaultCurrencyCode;

                        Ansanad.Details.Add(Artikl);
                    }

                    // Resetting Tafsil stops the previous center's tafsil from carrying over. A
                    // group with code 0 or less keeps the empty HsTafsil, because it is only
                    // reloaded for positive codes.
                    Ansanad.SlCenter.Tafsil = new HsTafsil();
                    if (Ansanad.SlCenter.Code > 0)
                        await Ansanad.SlCenter.SetChildAsync(connection);
                    // Stops at the first center whose conversion fails and returns that result, so
                    // neither the treasury document nor the voucher is created.
                    returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0, accArticleList);
                    if (!returnValue.Result)
                        return returnValue;
                }

                // Tafsil levels are set once over the articles from all centers, before they are
                // copied into the voucher.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                accDocumentReturnSale.Artikle.AddRange(accArticleList);
            }

        #endregion
        #region فعالیت های خزانه

        // Gets its fiscal year and date from Ansanad, which are set even when there were no
        // purchase rows.
        var TrsSanad = new TrsDocument();

        TrsSanad.Salmali = Ansanad.Salmali;
        TrsSanad.DocDate = Ansanad.Date;

        // Holds the cash, cheque and bank articles in that order, all posted as one treasury
        // document.
        var payReceiveArticleList = new List<PayReceiveArticleParamModel>();

        sqlCommand = @$"  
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

            // Cash payments (CodeNoeePardakht 1) are summed per cash desk of the invoice's sale
            // model, giving one Monetary article per desk. For example, desks 4 (200) and 9 (50)
            // give two articles. With cashDeskCode set, both articles carry that desk but stay
            // separate.
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            CashAmount.ForEach(item =>
            {
                payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                {
                    TrsOperationType = TrsOperationType.PayReceived,
                    CustomerCode = Ansanad.Customer.Code,
                    ToMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                    TrsType = (int)TrsBankChequeType.Monetary,
                    Price = item.Amount,
                    CashDeskCode = cashDeskCode ?? item.CashDeskCode,
                    Summery = _translate.GetValue("بابت پرداخت از صندوق بابت خرید")
                });
            });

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
                 WHERE datem between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (2)
                   and SaleSystemCode in (5,6) and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                    ";
            // Cheques (CodeNoeePardakht 2) are not grouped. Each payment becomes its own
            // CheckReceive article with its tracking code, date and bank name.
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (var i = 0; i <= dataset.Count - 1; i++)
                {
                    payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = TrsOperationType.PayReceived,
                        CustomerCode = Ansanad.Customer.Code,
                        ToMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = (int)TrsBankChequeType.CheckReceive,
                        Price = dataset.GetFieldValue("Mablagh", i).ToDecimal(-1),
                        CashDeskCode = (cashDeskCode ?? dataset.GetFieldValue("CashDeskCode", i).ToStringEmpty().ToLong(-1)),
                        TrackingCode = dataset.GetFieldValue("CodePeigiri", i).ToStringEmpty(),
                        TrackingDate = dataset.GetFieldValue("TrackingDate", i).ToDateTime()?.GetSystemDate(),
                        ChequeBankName = dataset.GetFieldValue("NameBank", i).ToStringEmpty(),
                        Summery = _translate.GetValue("بابت پرداخت از صندوق بابت خرید"),
                    });
                }
            }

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
            // Bank payments (CodeNoeePardakht 3) are summed per CodeBank and NameBank. Each
            // article carries BankCode and no cash desk.
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (var i = 0; i <= dataset.Count - 1; i++)
                {
                    payReceiveArticleList.Add(new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = TrsOperationType.PayReceived,
                        CustomerCode = Ansanad.Customer.Code,
                        ToMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = (int)TrsBankChequeType.Bank,
                        Price = dataset.GetFieldValue("Mablagh", i).ToDecimal(-1),
                        BankCode = dataset.GetFieldValue("CodeBank", i).ToLong(-1),
                        ChequeBankName = dataset.GetFieldValue("NameBank", i).ToStringEmpty(),
                        Summery = _translate.GetValue("بابت برداشت از بانک"),
                    });
                }
            }

            // Order matters: the articles are mapped into TrsDetail, then checked, then inserted.
            // The success message reads TrsSanad.CodeAtfSanad after the insert.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new TrsServices(_mediator,
                                                        _httpContextAccessor,
                                                        _talrozaService,
                                                        _gheyasService,
                                                        _tokenHelper,
                                                        _translate,
                                                        _keysunService,
                                                        _taxService);
                // Passed to the treasury insert. Its articles are then merged into the combined
                // voucher, so the treasury and purchase parts end up in one voucher.
                var HsTrsdocument = new HsDocument();
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection);
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (!returnValue.Result)
                    return returnValue;

                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (!returnValue.Result)
                    return returnValue;

                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));

                accDocumentReturnSale.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            #endregion
            #region تولید سند حسابداری بستن صندوق ازفروش
            // The voucher is inserted only if the purchase part or the treasury part produced
            // articles.
            if (accDocumentReturnSale.Artikle.Count > 0)
            {
                // Sorts ascending by Bastankar, so an article with 0 comes before one with 100.
                // Ties are ordered by Moain code.
                accDocumentReturnSale.Artikle = accDocumentReturnSale.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                accDocumentReturnSale.SalMali = LoginInfo.CurrentYear;
                // Details is not empty exactly when the purchase query returned rows, because the
                // last center group always holds at least one row. That choice sets both
                // SystemSanad and Summery.
                accDocumentReturnSale.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                accDocumentReturnSale.SaderKonandeh = this.LoginInfo.UserName;
                accDocumentReturnSale.CodeSanadType = AccDocumentType.AutomaticDocument.ToInt(-1);
                accDocumentReturnSale.Doc_DateM = Ansanad.Date.Date;
                accDocumentReturnSale.Summery = Ansanad.Details.Count > 0 ? _translate.GetValue("صادره از سیستم خرید و فروش بابت بستن صندوق/ اسناد خرید") : _translate.GetValue("صادره از سیستم خزانه بابت بستن صندوق");
                // A branch code of zero or less is stored as -1.
                accDocumentReturnSale.CodeOwnerShobeh = this.LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : this.LoginInfo.BranchCode.ToLong(-1);
                // Code starts at -1. The UPDATE below reads accDocumentReturnSale.Code after the
                // insert.
                accDocumentReturnSale.Code = -1;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocumentReturnSale, "");
                if (!returnValue.Result)
                    return returnValue;

                if (returnValue.Result)
                {
                    // One batch links the treasury document and the invoices to the voucher, and
                    // sets Gatee=1 on the invoices. Only invoices with CodeHsSanad still null are
                    // touched, so ones already closed stay as they are. datem is compared with
                    // the same dates as the queries above. The customer filter mirrors the
                    // IsNull rule: for the default customer it matches Hesab_No null or equal to
                    // defaultCustomerSl; for any other customer, only that exact Hesab_No.
                    sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = {accDocumentReturnSale.Code} 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad={accDocumentReturnSale.Code} ,Gatee=1
                        Where datem between @FromDate and @ToDate and IsEbtal=0 and State in (Select Code From FactorTypes Where CodeMoadel in (2))
                          {(costumercode != defaultCustomerSl ? " and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + costumercode : " and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + defaultCustomerSl) + ")"}
                          and CodeHsSanad is null and SaleSystemCode in (5,6) and CodeUserInsert={UserCode.NullIf("null")}";
                    // TrsDocumentCode comes from TrsSanad.Code and the dates come from param. The
                    // voucher code itself is already written into the command text.
                    await RepositoryServices.RunExecuteCommandAsync(connection,sqlCommand, new { AccountingDocumentCode = accDocumentReturnSale.Code, TrsDocumentCode = TrsSanad.Code, param.FromDate, param.ToDate });
                }
            }
            #endregion
            // Returns the voucher insert's result, or, when no voucher was needed, the result of
            // the last step that ran.
            return returnValue;

        }
    }
}
