/*
 * Posts one user's unposted store sales and payments for one customer account and a date span as a
 * single accounting document. Grouped sale lines and the invoice rounding total go through the
 * shop-mode builder into accounting lines. Cash, cheque and bank payments then become a treasury
 * document, whose accounting lines join the same list. The merged list is inserted once. The
 * treasury row and the matched invoices are then stamped with the new document code, so the
 * "CodeHsSanad is null" filters skip them on a later run. Every query and insert runs on the
 * caller's open connection, and the caller's HsDocument is filled in place.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal
{
    /// <summary>
    /// The dependencies used below (_mediator, _translate and the rest) are passed unchanged to the
    /// accounting and treasury services this class creates inside the method.
    /// </summary>
    public class SaleServices : BaseService
    {
        /// <summary>
        /// costumercode is a customer account number (Hesab_No), not a TarafH code. It is compared
        /// with the default customer's account number to choose the customer and to filter
        /// invoices. UserCode limits every query and the final update to invoices inserted by that
        /// user. Both dates bound date_regm inclusively through BETWEEN. Builder, treasury or
        /// insert failures come back as a failed ResultModel. A date outside the fiscal year, or
        /// nothing to post, throws instead.
        /// </summary>
        private async Task<ResultModel> SaveMelroriaSystemSaleAsync(SqlConnection connection,long? costumercode,long UserCode, DateTime FromDateime, DateTime ToDateime, HsDocument AnHsdocument)
        {
            // Only the two dates are sent as SQL parameters. The user, fiscal year and account
            // numbers are written straight into each command's text.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            // A missing key becomes -1, and then no TarafH row matches. defaultCustomerSl then
            // takes the fallback of ToLong().
            var defaultCode = (await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')")).ToLong(-1);
            // defaultCustomerSl is the default customer's account number. It picks the document's
            // customer below, and the queries use it in place of a null Hesab_No so that such
            // invoices count as the default customer's.
            var defaultCustomerSl = (await DataAccess.GetSqlResultAsync(connection,"Select Hesab_No From TarafH Where Code=" + defaultCode)).ToLong();

            // Lines are cleared first, so the caller's document holds only the lines built here.
            AnHsdocument.Artikle.Clear();
            // If neither sale lines nor payments exist, this starting value is never returned,
            // because the method throws at the end.
            ResultModel returnValue = new ResultModel();
            // Each sale line is tagged with the base currency, since the query has already
            // multiplied every amount by Zarib_Arz.
            long BaseCurrencyCode = LoginInfo.BaseCurrencyCode;
            // Ansanad is not inserted itself. It feeds the line builder and supplies the fiscal
            // year, date, customer and document type to the treasury lines and the final header.
            // Salmali is found only when both dates fall inside the current fiscal year; otherwise
            // ToLong(-1) yields -1, which the check below rejects. For the customer, account 5001
            // with a default account of 1000 looks up the TarafH code whose Hesab_No is 5001,
            // while an account equal to the default takes defaultCode directly. Date drops the
            // time of ToDateime.
            var Ansanad = new AnDocument()
            {
                Salmali =(await DataAccess.GetSqlResultAsync(connection, "Select Top 1 Code From Hs_Salmali" +
                    " Where @FromDate between Start_DateM and End_DateM and @ToDate between Start_DateM and End_DateM and Code=" + LoginInfo.CurrentYear, param)).ToLong(-1),
                Date = ToDateime.Date,
                SanadType = new SanadTypeDto()
                {
                    Code = await GetTopDocumentTypeAsync((int)EnumManager.DocumentTypeParentCode.Sale, connection)
                },
                Customer = new CorrespondentDto()
                {
                    Code = costumercode != defaultCustomerSl ? (await DataAccess.GetSqlResultAsync(connection, "Select Code From TarafH Where Hesab_No=" + (costumercode).ToLong(-1))).ToLong() : defaultCode
                },
                Summery = "",
                SlCenter = new SlCenterDto() { Code = -1 }
            };

            // These three calls must finish before any line is built, because the treasury lines
            // read Ansanad.SanadType.CustomerMoain.Code, which nothing else in this method sets.
            await Ansanad.SanadType.SetChildAsync(_translate,connection);  
            await Ansanad.Customer.SetChildAsync(connection);  
            await Ansanad.SlCenter.SetChildAsync(connection);

            //Check Salmali
            if (Ansanad.Salmali <= 0)
                throw new Exception("تاریخ در محدوده سال مالی جاری نمی باشد");


            // Lines are grouped per product, unit, store, service flag, product id, name and part.
            // Amounts are turned to base currency through Zarib_Arz. Khales is net: gross minus
            // discount plus both charges. Fi is the mean unit price, with 0 guarding the divide on
            // zero quantity. For example, gross 1,000 over quantities 3 and -2 gives Fi = 1000/5 =
            // 200, because ABS counts returns as quantity.
            var sqlCommand = $@" 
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
                 INNER JOIN TarafHV Tar ON Tar.Code=RZ.Code_Tarafh
                 LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.date_regm between @FromDate and @ToDate
                   AND CodeMoadel=1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and Rz.Salmali={LoginInfo.CurrentYear}
                   And IsNull(Tar.Hesab_No,{(defaultCustomerSl.ToLong(-1))})={(costumercode.ToLong(-1))} 
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty 
            ";


            // One accounting service instance is used twice: for the tafsil levels of the sale
            // lines and for the final document insert.
            AccountingServices _accountingServices = new AccountingServices(
                 _mediator, _httpContextAccessor, _talrozaService, _valtelixService,
                 _tokenHelper, _translate, _keysunService, _taxService);

            // GetFieldValue reads the rows below by the column aliases of this query, so renaming
            // an alias means changing the matching read.
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);


            // Rounding amounts are summed per invoice, not per line, so they are read apart from
            // the grouped lines. The total is handed to the line builder once, as sumRound.
            sqlCommand = $@"               select 
   				sum(isnull(f.RoundAmount,0))
   				from factor f
   				inner join FactorTypes ty on ty.Code = f.State
   				INNER JOIN TarafHV Tar ON Tar.Code=f.Code_Tarafh
   				where date_regm between @FromDate and @ToDate and ty.CodeMoadel = 1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and f.SalMali = {LoginInfo.CurrentYear}
   				And IsNull(Tar.Hesab_No,{(defaultCustomerSl.ToLong(-1))})={(costumercode.ToLong(-1))} ";

            // ToDecimal(0) turns a missing sum into 0.
            var sumRound = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, param))
                .ToDecimal(0);

            // With no unposted sale lines, no sales lines are added. Payments alone can still
            // produce a document, and that document is marked "Trs".
            if (dataset.Count > 0)
            {
                // Each grouped row becomes one sale detail line, added in query order.
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // Every row overwrites the document's store, so the store left set is the one
                    // from the last grouped row.
                    Ansanad.Anbar.Code = DataAccess.GetFieldValue(dataset, "Code_Anbar", i).ToLong(-1);
                    // A missing unit or product becomes -1 rather than failing here.
                    var unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                    var productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);
                    // The column mapping is fixed: Tax takes the Avarez column and Toll takes the
                    // Maliyat column. A null amount falls back to -1 through ToDecimal(-1).
                    SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto()
                    {
                        SalMali = Ansanad.Salmali,
                        Product = new ProductServicesDto()
                        {
                            Code = productCode,
                        },
                        Unit = new UnitDto()
                        {
                            Code = unitCode,
                        },
                        ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1),
                        SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1),
                        Qty = DataAccess.GetFieldValue(dataset, "QtyOut", i).ToDecimal(-1),
                        Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1),
                        Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1),
                        Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1),
                        Currency = new CurrencyDto()
                        {
                            Code = BaseCurrencyCode
                        },

                    };
                    // The final count of Details also decides the header's SystemSanad and summary
                    // text at the end.
                    Ansanad.Details.Add(Artikl);
                }

                // The list starts empty and is handed to the builder. Whatever it holds afterwards
                // gets tafsil levels and is appended to the caller's document.
                List<HsArtikle> accArticleList = new List<HsArtikle>();
                // This builds the accounting lines from the sale details and the rounding total. A
                // failed result ends the close before any treasury work.
                returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, sumRound, accArticleList);
                if (!returnValue.Result)
                    return returnValue;
                // Tafsil levels are set before the lines join the caller's document, so the merged
                // list already carries them when it is sorted and inserted.
                await _accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                AnHsdocument.Artikle.AddRange(accArticleList);

            }

            #region Get For Trs

            // The treasury document shares the sale document's fiscal year and date. Its Code is
            // read by the final update that links it to the accounting document.
            var TrsSanad = new TrsDocument()
            {
                Salmali = Ansanad.Salmali,
                DocDate = Ansanad.Date,
            };

            // Receipt lines are gathered from three queries in turn: cash by desk, cheques one by
            // one, then bank deposits by bank.
            var payReceiveArticleList = new List<PayReceiveArticleParamModel>();

            #region Cash Amount
            // Only cash payments (CodeNoeePardakht = 1) are taken here, summed per cash desk.
            // Type-20 invoices count only when they have payment rows. Each cash desk becomes one
            // receipt line.
            sqlCommand = $@" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{(defaultCustomerSl.ToLong(-1))})={(costumercode.ToLong(-1))}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ";
            // Each TrsCashDeskAmount row carries one cash desk code and its summed amount.
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);


            foreach (var item in CashAmount)
            {
                // TrsType 0 marks a cash-desk receipt. All receipt lines credit the customer
                // through the sale document type's customer account (CustomerMoain).
                var cashAmount = new PayReceiveArticleParamModel()
                {
                    TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receipt,
                    CustomerCode = Ansanad.Customer.Code,
                    FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                    TrsType = 0,
                    Price = item.Amount,
                    CashDeskCode = item.CashDeskCode,
                    Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber
                };
                // One receipt line is added for each cash desk returned.
                payReceiveArticleList.Add(cashAmount);
            }
            #endregion
            #region Check Amount

            // Cheques (type 2) are not summed, so each one keeps its own tracking code, date and
            // bank.
            sqlCommand = $@" 
                SELECT P.Mablagh
                      ,P.TrackingDate
                      ,P.CodePeigiri
                      ,P.NameBank 
                      ,M.CashDeskCode
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode   
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{(defaultCustomerSl.ToLong(-1))})={(costumercode.ToLong(-1))}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) ";
            // The dataset variable is reused, so the sale rows read earlier are no longer
            // reachable after this call.
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);


            // With no cheques, no cheque receipt lines are added and the bank step still runs.
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // TrsType 2 marks a cheque receipt. A null tracking date stays null because of
                    // the null-conditional call.
                    var cheque = new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receipt,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = 2,
                        Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1),
                        CashDeskCode = DataAccess.GetFieldValue(dataset, "CashDeskCode", i).ToStringEmpty().ToLong(-1),
                        TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty(),
                        TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate(),
                        ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty(),
                        Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber
                    };
                    // Each cheque becomes its own receipt line.
                    payReceiveArticleList.Add(cheque);
                }
            }
            #endregion

            #region Get Other

            // Bank payments (type 3) are summed per bank. A bank with no parent counts as a direct
            // deposit. Any other bank counts as a card-reader bank, and that choice sets the
            // summary text.
            sqlCommand = $@"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank
                      ,IsDirectBank = CASE WHEN Bn.ParentCode IS NULL THEN 1 ELSE 0 END
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 INNER JOIN BANK Bn ON Bn.Code = P.CodeBank
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and IsNull(Tar.Hesab_No,{(defaultCustomerSl.ToLong(-1))})={(costumercode.ToLong(-1))}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))
                 GROUP BY P.CodeBank, P.NameBank, CASE WHEN Bn.ParentCode IS NULL THEN 1 ELSE 0 END
            ";
            // Bank rows are read into the same reused dataset.
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // The flag comes from the query's CASE: 1 only when the bank row has no
                    // ParentCode.
                    var isDirectBank = DataAccess.GetFieldValue(dataset, "IsDirectBank", i).ToInt(-1) == 1;
                    // TrsType 1 marks a bank receipt. BankCode comes from the grouped CodeBank, so
                    // each bank gives one line with its summed amount.
                    var others = new PayReceiveArticleParamModel()
                    {
                        TrsOperationType = Domain.Enums.Treasury.TrsOperationType.Receipt,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = 1,
                        Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1),
                        BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1),
                        ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty(),
                        Summery = isDirectBank 
                            ? _translate.GetValue("بابت واریز به بانک از صندوق فروشگاه")
                            : _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber
                    };
                    // Each grouped bank row becomes one receipt line.
                    payReceiveArticleList.Add(others);
                }
            }
            #endregion
            #endregion

            // The treasury document is only created when there are payment lines. Its accounting
            // lines are merged into the sale document, so both post as one voucher.
            if (payReceiveArticleList.Count > 0)
            {
                // The treasury service is created only when at least one payment line exists.
                TrsServices _trsServices=new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
                HsDocument HsTrsdocument = new HsDocument();

                // Mapping, validation and insert run in this order. A failed validation or insert
                // returns before the accounting document is created, so no voucher is written and
                // no invoice is marked.
                TrsSanad.TrsDetail = await _trsServices.MappingTrsArtikles(payReceiveArticleList, connection);
                returnValue = await _trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (!returnValue.Result)
                    return returnValue;

                // The insert receives an empty HsDocument and fills its Artikle list, which is
                // merged into the caller's document below. It also sets the TrsSanad codes used
                // afterwards.
                returnValue = await _trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (!returnValue.Result)
                    return returnValue;

                // The treasury document's CodeAtfSanad is placed into a formatted message on the
                // result of the treasury insert.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                // The treasury accounting lines are added after the sale lines. The sort below
                // then decides their final order.
                AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);

            }

            // An empty list here means there were no sale lines and no payments, so the else
            // branch throws.
            if (AnHsdocument.Artikle.Count > 0)
            {
                // Lines are sorted by the credit amount, then by the account code, before insert.
                AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();

                AnHsdocument.SalMali = LoginInfo.CurrentYear;
                // A document counts as "Sale" if any sale line was built, even when payments were
                // also added.
                AnHsdocument.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                // The issuer and the fiscal year come from the logged-in user's session, not from
                // the parameters.
                AnHsdocument.SaderKonandeh = LoginInfo.UserName;
                AnHsdocument.CodeSanadType = 1;
                // The header date is the end of the span without its time.
                AnHsdocument.Doc_DateM = Ansanad.Date;
                AnHsdocument.Summery = Ansanad.Details.Count > 0 
                    ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber 
                    : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber;

                // A branch code that is missing or not positive is stored as -1.
                AnHsdocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0
                    ? -1
                    : LoginInfo.BranchCode.ToLong(-1);

                // A code of -1 marks the document as new. The insert then fills in
                // AnHsdocument.Code, which the update below uses.
                AnHsdocument.Code = -1;

                // The empty third argument is passed as given. A failed result returns before any
                // invoice or treasury row is updated.
                returnValue = await _accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument, "");
                if (!returnValue.Result)
                    return returnValue;
                if (returnValue.Result)
                {
                    // Both updates share the accounting document code. The treasury row is linked
                    // by its own code. Invoices are matched again by date, customer, user and
                    // CodeHsSanad is null, so they stay in line with the queries above only while
                    // those filters agree.
                    sqlCommand = $@" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = @AccDocumentCode 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1
                        Where date_regm between @FromDate and @ToDate and IsEbtal=0 and (State in (Select Code From FactorTypes Where CodeMoadel=1) or (State in (Select Code From FactorTypes Where CodeMoadel=20) and Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=factor.Code and SalMali=factor.SalMali)))
                          and Code_TarafH {(costumercode == defaultCustomerSl ? " in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No="+defaultCustomerSl : " in (Select Code From TarafH Where Hesab_No=" + costumercode)})
                          and CodeHsSanad is null and SaleSystemCode=5 and CodeUserInsert=" + UserCode.NullIf("null");
                    // Both statements run as one command. AccDocumentCode is the code the insert
                    // set on AnHsdocument. In the invoice update, the default account also matches
                    // customers with a null Hesab_No, in the same way as the IsNull filters in the
                    // earlier reads. Invoices are also marked Gatee=1.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
                    {
                        AccDocumentCode = AnHsdocument.Code,
                        TrsDocumentCode = TrsSanad.Code,
                        param.FromDate,
                        param.ToDate,
                    });
                }
            }
            else
                throw new Exception("هیچ سندی جهت صدور سند حسابداری وجود ندارد");

            // On success this is the result of the accounting document insert.
            return returnValue;
        }
    }
}
