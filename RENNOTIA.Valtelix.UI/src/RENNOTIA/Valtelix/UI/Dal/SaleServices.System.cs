/*
 * Closes a shop-mode cash desk for one user, one customer account and a date range by turning the
 * unposted sales and payments in that range into documents. Invoice lines are summed per product
 * into a sale document, and GetAnDocumentHsArtiklsShopModeAsync derives its accounting articles.
 * Cash, cheque and bank receipts are gathered into a treasury document posted through TrsServices.
 * The accounting articles of both are merged into the caller's HsDocument, which
 * AccountingServices inserts. Invoices and the treasury document are then stamped with the new
 * accounting code. Each query that reads invoices or payments requires SaleSystemCode 5, the given
 * inserting user and a null CodeHsSanad.
 */
using Mapster;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.BaseData.Data.Dal;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Salary;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Utils.Keysun;
using RENNOTIA.Valtelix.UI.Utils.Talroza;
using RENNOTIA.Valtelix.UI.Utils.Tax;
using System.Data;
using Utils;
using Utils.Extentions;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {   
        #region System

        #region Melroria (Shop Mode)

        /// <summary>
        /// costumercode is a customer account number (Hesab_No) and is compared against the default
        /// customer's account. AnHsdocument is owned by the caller and rebuilt in place. A failing
        /// ResultModel from any step is returned at once. The method throws when the dates fall
        /// outside the current fiscal year or when there is nothing to post.
        /// </summary>
        private async Task<ResultModel> SaveMelroriaSystemSaleAsync(Microsoft.Data.SqlClient.SqlConnection connection, long? costumercode, long UserCode, DateTime FromDateime, DateTime ToDateime, HsDocument AnHsdocument)
        {

            // Supplies @FromDate and @ToDate to every parameterized query below, including the
            // final update.
            var param = new { FromDate = FromDateime, ToDate = ToDateime };
            // Code of the default customer from the 'DefaultCustomer' key-value setting, or -1
            // when the result cannot be converted.
            long DefaultCode = TextExtensions.ToLong(await DataAccess.GetSqlResultAsync(connection, "Select dbo.Fn_Gn_GetKeyValue('DefaultCustomer','public')"), -1);
            // Account number of the default customer. The queries compare IsNull(Tar.Hesab_No,
            // this value) with costumercode, so customers without an account number are grouped
            // with the default customer.
            long defaultCustomerSl = TextExtensions.ToLong(await DataAccess.GetSqlResultAsync(connection, "Select Hesab_No From TarafH Where Code=" + DefaultCode.ToString()));

            // Cleared so that the document holds only articles produced by this run.
            AnHsdocument.Artikle.Clear();
            ResultModel returnValue = new ResultModel();
            long baseCurrencyCode = LoginInfo.BaseCurrencyCode;
            // Salmali is the current year code only when both dates fall inside that year's start
            // and end, otherwise -1. Customer.Code is looked up in TarafH by account number unless
            // costumercode equals the default account. For example, if costumercode equals
            // defaultCustomerSl, Customer.Code becomes DefaultCode directly.
            AnDocument Ansanad = new AnDocument
            {
                Salmali = TextExtensions.ToLong(await DataAccess.GetSqlResultAsync(connection, "Select Top 1 Code From Hs_Salmali Where @FromDate between Start_DateM and End_DateM and @ToDate between Start_DateM and End_DateM and Code=" + LoginInfo.CurrentYear.ToString(), param), -1),
                Date = ToDateime.Date,
                SanadType = { Code = await GetTopDocumentTypeAsync(TextExtensions.ToInt(EnumManager.DocumentTypeParentCode.Sale, -1), connection) },
                Customer = { Code = (costumercode != defaultCustomerSl ? TextExtensions.ToLong(await DataAccess.GetSqlResultAsync(connection, "Select Code From TarafH Where Hesab_No=" + costumercode.ToLong(-1).ToString())) : DefaultCode) },
                Summery = "",
                SlCenter = { Code = -1 }
            };
            // Loads the linked records. SanadType supplies CustomerMoain, which every receipt
            // below uses as FromMoainCode.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            // Checked after the lookups. A year outside the date range gives -1 and stops the run
            // before anything is written.
            if (Ansanad.Salmali <= 0)
                throw new Exception("تاریخ در محدوده سال مالی جاری نمی باشد");

            // Sums unposted sale lines (CodeMoadel 1) per product, unit, warehouse and part.
            // Amounts are multiplied by Zarib_Arz, so they are in base currency. Fi is the average
            // unit price, with zero guarded. For example, quantities 2 and -3 give QtyOut 5, and a
            // total of 500 gives Fi 100.
            string sqlCommand = String.Format($@" 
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
                   And IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} 
                 GROUP BY Code_Kala,Ka.Unit,Rz.Code_Anbar,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty 
            ");
            // Shares this service's dependencies. It is used to set detail levels on the sale
            // articles and to insert the final accounting document.
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);

            // Total invoice RoundAmount under the same filters as the sale lines, with null
            // amounts counted as 0. It is passed to the shop-mode article builder.
            sqlCommand = String.Format(@$"               select 
   					sum(isnull(f.RoundAmount,0))
   				from factor f
   				inner join FactorTypes ty on ty.Code = f.State
   				INNER JOIN TarafHV Tar ON Tar.Code=f.Code_Tarafh
   				where date_regm between @FromDate and @ToDate and ty.CodeMoadel = 1 and SaleSystemCode=5 and CodeUserInsert={UserCode} and CodeHsSanad is null and f.SalMali = {LoginInfo.CurrentYear}
   				And IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)} ");
            // Falls back to 0 when the query yields nothing convertible.
            decimal sumround = TextExtensions.ToDecimal(await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, param), 0);

            // With no sale lines, Ansanad.Details stays empty. The header later switches to the
            // treasury system and summary.
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // The header warehouse is assigned from each row in turn, so after the loop it
                    // holds the warehouse of the last row.
                    Ansanad.Anbar.Code = TextExtensions.ToLong(DataAccess.GetFieldValue(dataset, "Code_Anbar", i), -1);
                    long unitCode = TextExtensions.ToLong(DataAccess.GetFieldValue(dataset, "CodeUnit", i), -1);
                    long productCode = TextExtensions.ToLong(DataAccess.GetFieldValue(dataset, "CodeKala", i), -1);

                    // Unreadable numbers become -1. Currency is the base currency because the
                    // query already converted the amounts. The Avarez column goes to Tax and the
                    // Maliyat column to Toll.
                    SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto
                    {
                        SalMali = Ansanad.Salmali,
                        Product = { Code = productCode },
                        Unit = { Code = unitCode },
                        ZaribTabdil = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "ZaribTabdil", i), -1),
                        SumPrice = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "SumMablagh", i), -1),
                        Qty = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "QtyOut", i), -1),
                        Takhfif = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i), -1),
                        Tax = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "Avarez", i), -1),
                        Toll = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "Maliyat", i), -1),
                        Currency = { Code = baseCurrencyCode }
                    };

                    Ansanad.Details.Add(Artikl);
                }
                List<HsArtikle> accArticleList = new List<HsArtikle>();
                // Fills accArticleList from the sale document and the rounding total. On failure
                // the method returns before any treasury or accounting insert.
                returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, sumround, accArticleList);
                if (returnValue.Result.Not())
                    return returnValue;
                // Detail levels are set before the articles are merged into the caller's document.
                await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
                AnHsdocument.Artikle.AddRange(accArticleList);
            }

            // The treasury document takes the fiscal year and date of the sale document.
            TrsDocument TrsSanad = new TrsDocument();
            TrsSanad.Salmali = Ansanad.Salmali;
            TrsSanad.DocDate = Ansanad.Date;

            List<PayReceiveArticleParamModel> payReceiveArticleList = new List<PayReceiveArticleParamModel>();

            // Cash receipts (CodeNoeePardakht 1) are summed per cash desk of the invoice's sale
            // model. Cancelled invoices are excluded by IsEbtal=0. CodeMoadel 20 invoices count
            // only when they have payment rows of their own.
            sqlCommand = String.Format($@" 
                SELECT M.CashDeskCode,Amount=Sum(P.Mablagh)
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 Inner Join Sl_SaleModel M On M.Code=Fc.SaleModelCode
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 INNER JOIN TarafHV Tar ON Tar.Code=Fc.Code_Tarafh
                 WHERE date_regm between @FromDate and @ToDate and IsEbtal=0 and Ft.CodeMoadel in (1,20)
                   and SaleSystemCode=5 and CodeUserInsert= {UserCode.NullIf("null")}
                   and CodeHsSanad is null and P.CodeNoeePardakht = 1 
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=Fc.Code and SalMali=Fc.SalMali)))   and fc.salmali={LoginInfo.CurrentYear}
                 Group By m.CashDeskCode
            ");
            // Read straight into TrsCashDeskAmount items, one per cash desk.
            var CashAmount = await DataAccess.GetTempDataSetAsync<TrsCashDeskAmount>(connection, sqlCommand, param);
            foreach (var item in CashAmount)
            {
                // Cash receipts use TrsType 0 and credit the sale document's customer through its
                // customer moain.
                PayReceiveArticleParamModel payReceiveArticle = new()
                {
                    TrsOperationType = TrsOperationType.Receive,
                    CustomerCode = Ansanad.Customer.Code,
                    FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                    TrsType = 0,
                    Price = item.Amount,
                    CashDeskCode = item.CashDeskCode,
                    Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber,
                };
                payReceiveArticleList.Add(payReceiveArticle);
            }


            // Cheque receipts (CodeNoeePardakht 2) are not grouped. Each cheque keeps its own
            // amount, tracking code, tracking date and bank name, so it becomes its own article.
            sqlCommand = String.Format($@" 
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
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 2 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali))) "
            );
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // Cheque receipts use TrsType 2. The cash desk is converted through a string,
                    // so an empty value becomes -1.
                    PayReceiveArticleParamModel payReceiveArticle = new()
                    {
                        TrsOperationType = TrsOperationType.Receive,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = 2,
                        Price = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "Mablagh", i), -1),
                        CashDeskCode = TextExtensions.ToLong(TextExtensions.ToStringEmpty(DataAccess.GetFieldValue(dataset, "CashDeskCode", i)), -1),
                        TrackingCode = TextExtensions.ToStringEmpty(DataAccess.GetFieldValue(dataset, "CodePeigiri", i)),
                        TrackingDate = TextExtensions.ToDateTime(DataAccess.GetFieldValue(dataset, "TrackingDate", i))?.GetSystemDate(),
                        ChequeBankName = TextExtensions.ToStringEmpty(DataAccess.GetFieldValue(dataset, "NameBank", i)),
                        Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber,
                    };
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // Bank receipts (CodeNoeePardakht 3) are summed per bank. IsDirectBank is 1 when the
            // bank row has no ParentCode.
            sqlCommand = String.Format($@"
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
                   and IsNull(Tar.Hesab_No,{defaultCustomerSl.ToLong(-1)})={costumercode.ToLong(-1)}
                   and CodeHsSanad is null AND P.CodeNoeePardakht = 3 and fc.salmali={LoginInfo.CurrentYear}
                   and (FT.CodeMoadel=1 or (FT.CodeMoadel=20 and Fc.Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=FC.Code and SalMali=Fc.SalMali)))
                 GROUP BY P.CodeBank, P.NameBank, CASE WHEN Bn.ParentCode IS NULL THEN 1 ELSE 0 END
            ");
            dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, param);
            if (dataset.Count > 0)
            {
                for (int i = 0; i <= dataset.Count - 1; i++)
                {
                    // Chooses the summary: a direct-bank bank gets the
                    // deposit-from-store-cash-desk text, any other bank gets the card-reader text.
                    bool isDirectBank = TextExtensions.ToInt(DataAccess.GetFieldValue(dataset, "IsDirectBank", i), -1) == 1;
                    // Bank receipts use TrsType 1 and carry the bank code instead of a cash desk.
                    PayReceiveArticleParamModel payReceiveArticle = new()
                    {
                        TrsOperationType = TrsOperationType.Receive,
                        CustomerCode = Ansanad.Customer.Code,
                        FromMoainCode = Ansanad.SanadType.CustomerMoain.Code,
                        TrsType = 1,
                        Price = TextExtensions.ToDecimal(DataAccess.GetFieldValue(dataset, "Mablagh", i), -1),
                        BankCode = TextExtensions.ToLong(DataAccess.GetFieldValue(dataset, "CodeBank", i), -1),
                        ChequeBankName = TextExtensions.ToStringEmpty(DataAccess.GetFieldValue(dataset, "NameBank", i)),
                        Summery = isDirectBank ? _translate.GetValue("بابت واریز به بانک از صندوق فروشگاه") : _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber,
                    };
                    payReceiveArticleList.Add(payReceiveArticle);
                }
            }

            // A treasury document is built only when at least one receipt was found. Otherwise
            // TrsSanad is never inserted.
            if (payReceiveArticleList.Count > 0)
            {
                TrsServices trsServices = new(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);

                HsDocument HsTrsdocument = new HsDocument();
                // Converts the receipt parameters into treasury detail rows on the same
                // connection.
                TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection);

                // Validation runs first, so invalid receipts return before the treasury insert.
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (returnValue.Result.Not())
                    return returnValue;

                // Inserted with the "Sale" origin. The articles of HsTrsdocument are read
                // afterwards and merged into the caller's document.
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
                if (returnValue.Result.Not())
                    return returnValue;
                // The success message reports the treasury document's CodeAtfSanad.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
                AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);
            }

            // No articles from either sales or receipts leads to the exception at the end.
            if (AnHsdocument.Artikle.Count > 0)
            {
                // Orders the merged articles by Bastankar, then by moain code.
                AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();

                AnHsdocument.SalMali = LoginInfo.CurrentYear;
                // SystemSanad and Summery both depend on whether any sale lines were found: "Sale"
                // when there were, "Trs" when only receipts exist.
                AnHsdocument.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
                AnHsdocument.SaderKonandeh = LoginInfo.UserName;
                AnHsdocument.CodeSanadType = 1;
                AnHsdocument.Doc_DateM = Ansanad.Date;
                AnHsdocument.Summery = Ansanad.Details.Count > 0 ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber;
                // The branch becomes -1 when the login branch code is missing or not positive.
                AnHsdocument.CodeOwnerShobeh = TextExtensions.ToLong(LoginInfo.BranchCode, -1) <= 0 ? -1 : TextExtensions.ToLong(LoginInfo.BranchCode, -1);
                // Set to -1 before insertion. The link update below reads AnHsdocument.Code after
                // this call.
                AnHsdocument.Code = -1;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument);
                if (returnValue.Result.Not())
                    return returnValue;

                if (returnValue.Result)
                {
                    // Links the treasury document to the accounting document. It also stamps the
                    // matching invoices with the accounting code and sets Gatee=1, so later runs
                    // skip them through the CodeHsSanad filter. The customer filter is appended as
                    // text: for the default account it matches a null or default Hesab_No,
                    // otherwise that account only. The closing parenthesis ends that subquery.
                    sqlCommand = @$" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = @AccDocumentCode 
                         WHERE Code = @TrsDocumentCode 
                        Update factor Set CodeHsSanad=@AccDocumentCode,Gatee=1
                        Where date_regm between @FromDate and @ToDate and IsEbtal=0 and (State in (Select Code From FactorTypes Where CodeMoadel=1) or (State in (Select Code From FactorTypes Where CodeMoadel=20) and Code In (Select CodeSanad From Sl_payinfo Where CodeSanad=factor.Code and SalMali=factor.SalMali)))
                          " + (costumercode == defaultCustomerSl ? " and Code_TarafH in (Select Code From TarafH Where Hesab_No Is Null or Hesab_No=" + defaultCustomerSl.ToString() : " and Code_TarafH in (Select Code From TarafH Where Hesab_No=" + costumercode.ToString()) + @")
                          and CodeHsSanad is null and SaleSystemCode=5 and CodeUserInsert=" + UserCode.NullIf("null");
                    // Document codes and the original date range are passed as parameters. The
                    // customer and user appear as literals in the text.
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
                    {
                        AccDocumentCode = AnHsdocument.Code,
                        TrsDocumentCode = TrsSanad.Code,
                        FromDate = param.FromDate,
                        ToDate = param.ToDate,
                    });
                }
            }
            else
                throw new Exception("هیچ سندی جهت صدور سند حسابداری وجود ندارد");

            // Holds the result of the accounting insert, or of the last step that ran.
            return returnValue;
        }
        #endregion

        #endregion
    }
}
