/*
 * Handles four parts of sale-invoice processing: closing a POS session's return sales into
 * accounting and treasury documents, validating an invoice before saving, checking tracked stock
 * for negative balances, and loading a unit record. The return-sale path builds store rows in
 * memory from per-product totals and turns them into accounting articles. It then records a cash
 * refund as a treasury payment, merges that payment's accounting articles in, inserts one
 * accounting document and links the treasury document to it. These methods share the caller's
 * SqlConnection, and they read fiscal-year dates, limits, currency and branch from LoginInfo cast
 * to LoginInfoModel. Every method returns a ResultModel that stops at the first failure, except
 * GetUnitAsync, which returns a UnitModel.
 */
using Microsoft.Data.SqlClient;


using Microsoft.FeatureManagement;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;



using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Utils;
using static RENNOTIA.Valtelix.Application.Utils.Html2Pdf.PersianHeaderFooterHelper;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.ActionResults;

using RENNOTIA.Valtelix.Domain.Enums.Store;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Enums.Accounting;

using RENNOTIA.Valtelix.Application.Features.V1.Querys.Shared;
using RENNOTIA.Valtelix.Error.Contracts;
namespace RENNOTIA.Valtelix.UI.Dal;
public partial class SaleServices : BaseService
{
    /// <summary>
    /// Closes the return sales of one POS session. The caller supplies trsDocument and accDocument,
    /// and this method fills them in. The steps run in a fixed order: store rows, then accounting
    /// articles, then the treasury payment, then the accounting insert, then the link between the
    /// two documents. The first failing step returns its ResultModel, and nothing after it runs.
    /// </summary>
    private async Task<ResultModel> SavePosSystemReturnSaleAsync(SqlConnection connection, PosSystemDto Possystem, long CashDesk, decimal ClosePrice, DateTime CloseDate, TrsDocument trsDocument, HsDocument accDocument)
    {
        // Returned unchanged when the session has no return rows and no positive cash refund.
        ResultModel returnValue = new ResultModel();

        long Currency = ((LoginInfoModel)LoginInfo).BaseCurrencyCode;

        // Ansanad collects the session's return rows so GetAnDocumentHsArtiklsShopModeAsync can
        // build accounting articles from them. It is dated at the cash-desk close date.
        var Ansanad = new AnDocument
        {
            Salmali = Possystem.Salmali,
            Date = CloseDate,
            Summery = _translate.ClosingCashDesk
        };

        Ansanad.Customer.Code = Possystem.Userinfo.Tarafhesab.Code;
        // The document type is the top type under the ReturnSale parent. A parent code that cannot
        // be converted becomes -1.
        Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.ReturnSale.ToInt(-1), connection);
        Ansanad.Anbar.Code = Possystem.Anbar.Code;
        Ansanad.SlCenter.Code = Possystem.SaleCenter.Code;

        // These loads must run before the payment article is built, because that article reads
        // SanadType.CustomerMoain.
        await Ansanad.SanadType.SetChildAsync(_translate, connection);
        await Ansanad.Customer.SetChildAsync(connection);
        await Ansanad.SlCenter.SetChildAsync(connection);

        // Totals the session's rows per product and unit. QtyIn sums ABS(QtyMain), so quantities
        // come out positive whatever their stored sign. Khales equals SumMablagh minus Takhfif_Riz
        // plus MablaghAvarez plus MablaghMaliyat. Fi is the average price: a total of 300 over 3
        // units gives 100, and a zero quantity gives 0 instead of dividing by zero.
        string sqlCommand = $" \r\n" +
            $"SELECT ProductCode = Rz.Code_Kala\r\n" +
            $"      ,UnitCode = Ka.Unit\r\n" +
            $"      ,ZaribTabdil = 1\t\r\n" +
            $"      ,SumMablagh = SUM(SumMablagh)\r\n" +
            $"      ,QtyIn = SUM(ABS(QtyMain))\r\n" +
            $"      ,QtyOut = 0\r\n" +
            $"      ,Takhfif_Riz = SUM(Takhfif_Riz)\r\n" +
            $"      ,Avarez = SUM(MablaghAvarez)\r\n" +
            $"      ,Maliyat = SUM(MablaghMaliyat)\r\n" +
            $"      ,Khales = SUM(SumMablagh) - SUM(Takhfif_Riz) + SUM(MablaghAvarez) + SUM(MablaghMaliyat)\r\n" +
            $"      ,Fi= CASE WHEN SUM(ABS(QtyMain)) = 0 THEN 0 ELSE (SUM(SumMablagh)/SUM(ABS(QtyMain)) ) END\r\n" +
            $"      ,CodeAnbar = @StoreCode\r\n" +
            $"      ,Deleted = 0 \r\n" +
            $"  FROM v_An_RizSanad1 Rz WITH(NOLOCK) \r\n" +
            $" INNER JOIN Kala Ka ON Ka.Code = Rz.Code_kala \r\n" +
            $" WHERE Rz.CodeposSystem = @PosSystemCode\r\n" +
            $"   AND CodeMoadel = 10 \r\n" +
            $" GROUP BY Code_Kala, Ka.Unit  \r\n\t\t" +
            $"";

        // The store code also comes back in each row as CodeAnbar.
        var sqlParam = new
        {
            StoreCode = Possystem.Anbar.Code,
            PosSystemCode = Possystem.Code
        };

        // The same AccountingServices instance sets the detail levels of the articles and later
        // inserts the accounting document.
        AccountingServices accountingServices = new AccountingServices(_mediator,
                                                                       _httpContextAccessor,
                                                                       _talrozaService,
                                                                       _valtelixService,
                                                                       _tokenHelper,
                                                                       _translate,
                                                                       _keysunService,
                                                                       _taxService);
        var dataset = await RepositoryServices.RunGetTempDataSetAsync<object>(connection,
                                                                                  sqlCommand,
                                                                                  sqlParam);
        if (dataset.Count > 0)
        {
            // Each grouped row becomes one detail line. A field that cannot be converted becomes
            // -1 through the ToLong and ToDecimal fallbacks.
            for (int i = 0; i <= dataset.Count - 1; i++)
            {
                SaleDocumentArtiklDto Artikl = new SaleDocumentArtiklDto();

                Artikl.SalMali = Ansanad.Salmali;
                Artikl.Product.Code = DataAccess.GetFieldValue(dataset, "ProductCode", i).ToLong(-1);
                Artikl.Unit.Code = DataAccess.GetFieldValue(dataset, "UnitCode", i).ToLong(-1);
                Artikl.ZaribTabdil = DataAccess.GetFieldValue(dataset, "ZaribTabdil", i).ToDecimal(-1M);
                Artikl.SumPrice = DataAccess.GetFieldValue(dataset, "SumMablagh", i).ToDecimal(-1M);
                // The row quantity is read from QtyIn, which holds the returned quantity.
                Artikl.Qty = DataAccess.GetFieldValue(dataset, "QtyIn", i).ToDecimal(-1M);
                Artikl.Takhfif = DataAccess.GetFieldValue(dataset, "Takhfif_Riz", i).ToDecimal(-1M);
                Artikl.Tax = DataAccess.GetFieldValue(dataset, "Avarez", i).ToDecimal(-1M);
                Artikl.Toll = DataAccess.GetFieldValue(dataset, "Maliyat", i).ToDecimal(-1M);
                // Every line uses the logged-in user's base currency.
                Artikl.Currency.Code = ((LoginInfoModel)LoginInfo).BaseCurrencyCode;

                Ansanad.Details.Add(Artikl);
            }

            var accArticleList = new List<HsArtikle>();
            // Fills accArticleList from Ansanad with 0M as the extra amount. On failure the method
            // returns before any article reaches accDocument.
            returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0M, accArticleList);
            if (!returnValue.Result) { return returnValue; }

            // Detail levels are set on the new articles before they are added to the caller's
            // accounting document.
            await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
            accDocument.Artikle.AddRange(accArticleList);
        }

        // The treasury document takes its fiscal year and date from Ansanad even when no payment
        // follows.
        trsDocument.Salmali = Ansanad.Salmali;
        trsDocument.DocDate = Ansanad.Date;
        var payReceiveArticleList = new List<PayReceiveArticleParamModel>();

        // Sums the amounts on sl_payinfo rows with CodeNoeePardakht 1 that belong to this
        // session's invoices of the same model code as the store query. An aggregate like this
        // returns one row even when nothing matches, so the price check below decides whether a
        // payment is made.
        sqlCommand = " " +
            $"\r\n SELECT Mablagh = SUM(P.Mablagh)   \r\n" +
            $"   FROM sl_payinfo P WITH(NOLOCK) \r\n" +
            $"  INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.salmali = P.salmali AND Fc.Code = P.CodeSanad  \r\n" +
            $"  INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n" +
            $"  WHERE Fc.Codepossystem = @PosSystemCode\r\n" +
            $"    AND P.CodeNoeePardakht = 1 \r\n" +
            $"    AND Ft.CodeMoadel = 10 \r\n" +
            $"  ";

        dataset = await RepositoryServices.RunGetTempDataSetAsync<object>(connection,
                                                                                  sqlCommand,
                                                                                  new
                                                                                  {
                                                                                      PosSystemCode = Possystem.Code
                                                                                  });

        if (dataset.Count > 0)
        {
            // Only the first row is read, since the query has no grouping.
            decimal price = DataAccess.GetFieldValue(dataset, "Mablagh", 0).ToDecimal(-1M);
            // A zero total, a negative total or the -1 fallback means no refund is recorded.
            if (price > 0)
            {
                // A payment out of the given cash desk to the session user's account party, posted
                // against the customer Moain of the return document type.
                var payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = TrsOperationType.Payment;
                payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
                payReceiveArticle.ToMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 0;
                payReceiveArticle.Price = price;
                payReceiveArticle.CashDeskCode = CashDesk;
                payReceiveArticle.Summery = _translate.ForPaymentFromCashDeskForReturnCashDeskSalesWithNumber + " " + Possystem.Code;

                payReceiveArticleList.Add(payReceiveArticle);
            }
        }

        // The list holds at most one article, the cash refund.
        if (payReceiveArticleList.Count > 0)
        {
            TrsServices trsServices = new TrsServices(_mediator,
                                                      _httpContextAccessor,
                                                      _talrozaService,
                                                      _valtelixService,
                                                      _tokenHelper,
                                                      _translate,
                                                      _keysunService,
                                                      _taxService);

            // HsTrsdocumend receives the accounting articles the treasury insert produces. They
            // are merged into accDocument so that one accounting document covers both the return
            // rows and the refund.
            HsDocument HsTrsdocumend = new HsDocument();
            // The articles are mapped, then validated, then inserted. A validation failure leaves
            // the treasury document unsaved.
            trsDocument.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
            returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, trsDocument);
            if (!returnValue.Result) { return returnValue; }
            returnValue = await trsServices.InsertTrsSanadServices2Async(connection, trsDocument, HsTrsdocumend, "Sale");
            if (!returnValue.Result) { return returnValue; }
            // CodeAtfSanad is read after the insert, which is where it gets its value.
            returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, trsDocument.CodeAtfSanad));

            accDocument.Artikle.AddRange(HsTrsdocumend.Artikle);
        }

        // When there are neither return rows nor a refund, no accounting document is inserted.
        if (accDocument.Artikle.Count > 0)
        {
            // Articles are ordered by Bastankar and then by Moain code before insertion.
            accDocument.Artikle = accDocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();

            // The fiscal year comes from the login's CurrentYear, not from Ansanad.Salmali.
            accDocument.SalMali = ((LoginInfoModel)LoginInfo).CurrentYear;
            accDocument.SystemSanad = "Sale";
            accDocument.SaderKonandeh = ((LoginInfoModel)LoginInfo).UserName;
            accDocument.CodeSanadType = AccDocumentType.manual.ToInt(-1);
            accDocument.Doc_DateM = Ansanad.Date;
            accDocument.Summery = _translate.IssuedFromSalesSystemForClosingCashDeskOfReturnSalesDocuments;
            // A branch code that is not positive or cannot be converted becomes -1. For example,
            // "3" gives 3, and an empty value gives -1.
            accDocument.CodeOwnerShobeh = ((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1) <= 0 ? -1 : ((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1);

            // On success the insert gives accDocument its Code, which the link update below uses.
            returnValue = await accountingServices.InsertDocumentServisecAsync(connection,
                                                                                   accDocument,
                                                                               "",
                                                                               false);
            if (!returnValue.Result) { return returnValue; }

            // Code is positive only when a treasury document was inserted above. In that case it
            // is linked to the new accounting document.
            if (trsDocument.Code > 0)
            {
                sqlCommand = $" \r\n" +
                    $"UPDATE Trs_SanadS \r\n" +
                    $"   SET CodeHs_Sanad = @AccDocumentCode \r\n" +
                    $" WHERE Code = @TrsDocumentCode\r\n" +
                    $"";

                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new
                {
                    AccDocumentCode = accDocument.Code,
                    TrsDocumentCode = trsDocument.Code
                });
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Runs the invoice checks in a fixed order and returns at the first one that fails. One side
    /// effect: when duplicate numbers are auto-resolved, Ansanad.Id is replaced and the checks
    /// continue. The Update mode adds checks for store-handling exports, tax registration and
    /// cancelled invoices.
    /// </summary>
    private async Task<ResultModel> ValidateFactorAsync(AnDocument Ansanad, EnumManager.OperationMode mode, SqlConnection connection)
    {
        ResultModel returnValue = new ResultModel();

        // Any underscore in InsertTime is rejected before the other checks run.
        if (Ansanad.InsertTime.Contains("_"))
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.GetValue("ساعت فاکتور درست وارد نشده"));
            return returnValue;
        }

        // The split happens here, but the parts are only checked after the count and length
        // checks.
        string[] timeArr = Ansanad.InsertTime.Split(":");
        // The allowed range runs from midnight on the fiscal-year start day to 23:59:00 on the end
        // day. A date at 23:59:30 on the last day falls outside it.
        if (Ansanad.Date < (((LoginInfoModel)LoginInfo).StartSalMali.Value.ToShortDateString().ToString() + " 00:00:00").ToDateTime() || (Ansanad.Date > (((LoginInfoModel)LoginInfo).EndSalMali.Value.ToShortDateString().ToString() + " 23:59:00").ToDateTime()))
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.DocumentDateNotInFiscalYear);
            return returnValue;
        }

        GeneralServices generalServices = new GeneralServices(_mediator,
                                                              _httpContextAccessor,
                                                              _talrozaService,
                                                              _valtelixService,
                                                              _tokenHelper,
                                                              _translate,
                                                              _keysunService,
                                                              _taxService);

        // Decides whether this is a sale document, which in turn picks the limit to apply and the
        // IsAnbar filter in the count.
        var saleDocumentCodeList = ConstManager.DocumentTypeParentList(_translate)
                                                      .Where(x => x.IsSaleDocument)
                                                      .Select(x => x.Code)
                                                      .ToList();

        bool isSaleDocument = saleDocumentCodeList.Contains(Ansanad.SanadType.ParentCode);

        // The count covers the Persian calendar month that contains the document date.
        string docDateFa = Ansanad.Date.GetPersianDate();
        (DateTime fromDate, DateTime toDate) = Tools.GetDateOfMonth(docDateFa);

        // Counts other invoices in that month. Sale documents count types whose IsAnbar is 0, and
        // other documents count types whose IsAnbar is not 0. The current invoice's Code is
        // excluded so an update does not count itself.
        string sqlCommand = $"\r\n" +
            $"SELECT COUNT(*) \r\n" +
            $"  FROM Factor T1\r\n" +
            $" INNER JOIN FactorTypes T2 ON T1.State = T2.Code\r\n" +
            $" INNER JOIN v_MoadelBaFactorTypes T3 ON T2.CodeMoadel = T3.Code\r\n" +
            $" WHERE DateM >= @FromDate AND DateM<= @ToDate\r\n" +
            $"   AND T3.IsAnbar {(isSaleDocument ? "=" : "<>")} 0\r\n" +
            $"   AND T1.Code <> @Code\r\n" +
            $"  ";

        var sqlParam = new
        {
            FromDate = fromDate,
            ToDate = toDate,
            Code = Ansanad.Code,
        };

        var count = (await RepositoryServices
                        .RunGetSqlResultAsync(connection,
                                               sqlCommand,
                                               sqlParam)).ToLong(-1);

        // Reaching the limit fails. With KhCountLimit 100 and 100 other sale invoices in the
        // month, this one is rejected.
        if (isSaleDocument && count >= ((LoginInfoModel)LoginInfo).KhCountLimit)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.MaxFactorCountLimit);
            return returnValue;
        }

        if (!isSaleDocument && count >= ((LoginInfoModel)LoginInfo).AnCountLimit)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.MaxAnDocCountLimit);
            return returnValue;
        }

        // Requires exactly eight characters, as in "09:05:00".
        if (Ansanad.InsertTime.Length != 8)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.DocumentTimeNotEnteredCorrectly);
            return returnValue;
        }

        // Needs three parts, an hour up to 23 and a minute and second up to 59. For example,
        // "24:00:00" fails.
        if (timeArr.Length < 3 || timeArr[0].ToInt(-1) > 23 || timeArr[1].ToInt(-1) > 59 || timeArr[2].ToInt(-1) > 59)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.IncorrectTime);
            return returnValue;
        }

        if (Ansanad.Details.Count <= 0)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.ThereIsNoRowToRegister);
            return returnValue;
        }

        if (Ansanad.Salmali <= 0)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.DocumentFiscalYearNotEnteredCorrectly);
            return returnValue;
        }

        if (Ansanad.Salmali != ((LoginInfoModel)LoginInfo).CurrentYear)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.IssueDocumentPossibleOnlyForCurrentFiscalYear);
            return returnValue;
        }

        // A null Summery passes, because the null-conditional comparison is false.
        if (Ansanad.Summery?.Length > 900)
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.CharactersCountEnteredToDescribeInvoiceIsTooMuchOfAllowed);
            return returnValue;
        }

        // Looks for another invoice with the same Id, type and fiscal year. The value read back is
        // that invoice's Code, which is also returned in ReturnValue when the duplicate is
        // refused.
        sqlCommand = $"\r\n" +
            $"SELECT Code \r\n" +
            $"  FROM Factor\r\n" +
            $" WHERE SalMali = @SalMali\r\n" +
            $"   AND ID = @Id\r\n" +
            $"   AND State = @State\r\n" +
            $"   AND Code <> @Code\r\n" +
            $"";

        count = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, new
        {
            SalMali = Ansanad.Salmali,
            Id = Ansanad.Id,
            State = Ansanad.SanadType.Code,
            Code = Ansanad.Code
        })).ToLong(-1);
        if (count > 0)
        {
            // The AutoDuplicateSl key under Public decides whether a duplicate gets a new number
            // or causes a failure.
            bool IsAutoAssignDocumentNumber = (await generalServices.GetKeyValueAsync("AutoDuplicateSl", "Public", false, connection)).ToBool();

            if (IsAutoAssignDocumentNumber)
                Ansanad.Id = await GetMaxInvoiceNumberAsync(Ansanad.SanadType.Code, connection);
            else
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.DuplicateFactorNo);
                returnValue.ReturnValue = count.ToString();
                return returnValue;
            }
        }

        // When the document type requires a base, every row needs a base detail code above zero.
        if (Ansanad.SanadType.BaseRequire && Ansanad.Details.Any((SaleDocumentArtiklDto x) => x.CodeMabnaDetail <= 0))
        {
            returnValue.Result = false;
            returnValue.ErrorMessage.Add(_translate.GetValue("کد ریز آرتیکل مبنا وارد نشده است"));
            return returnValue;
        }

        // The checks below apply only when an existing invoice is being edited.
        if (mode == EnumManager.OperationMode.Update)
        {
            if (Ansanad.Code <= 0)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.DocumentSerialNotEnteredCorrectly);
                return returnValue;
            }

            // An invoice recorded as the surplus or shortage document of a store-handling period
            // cannot be edited. The period name is shown in the message.
            sqlCommand = $"\r\n" +
                $"    SELECT Name \r\n" +
                $"      FROM An_DoreAnbargardani \r\n" +
                $"     WHERE SalMali = @SalMali\r\n" +
                $"       AND (CodeSanadEzafi = @Code OR CodeSanadKasr = @Code)\r\n" +
                $"";

            var storeHandlingName = (await RepositoryServices
                                               .RunGetSqlResultAsync(GetConnection(connection),
                                                                     sqlCommand,
                                                                     new
                                                                     {
                                                                         SalMali = Ansanad.Salmali,
                                                                         Code = Ansanad.Code
                                                                     })).ToStringEmpty();
            if (storeHandlingName.IsNotEmpty())
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(string.Format(_translate.FactorExportedFromStoreHandlingCantEdit, storeHandlingName));
                return returnValue;
            }

            // Corrections skip the tax-registration and cancellation checks.
            if (!Ansanad.IsCorrection)
            {
                sqlCommand = $"SELECT TaxId FROM Factor WHERE Code = @Code AND SalMali = @SalMali";
                var taxSerialNumber = await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, new
                {
                    Code = Ansanad.Code,
                    SalMali = Ansanad.Salmali
                });
                // Any non-empty TaxId blocks editing.
                if (taxSerialNumber.IsNotEmpty())
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("امکان ویرایش فاکتور سریال {0} وجود ندارد، فاکتور در سامانه مالیاتی ثبت شده است"), Ansanad.Code));
                    return returnValue;
                }

                sqlCommand = $"SELECT IsEbtal FROM Factor WHERE Code = @Code AND SalMali = @SalMali";
                var isEbtal = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand, new
                {
                    Code = Ansanad.Code,
                    SalMali = Ansanad.Salmali
                })).ToBool();
                // A cancelled invoice can be edited only when it is being returned from
                // cancellation.
                if (isEbtal && !Ansanad.IsReturnFromCancel)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(_translate.GetValue("امکان ویرایش فاکتور ابطالی وجود ندارد"));
                    return returnValue;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Finds tracked combinations of product, expiry and serial whose total quantity in the fiscal
    /// year is below zero. Only combinations that appear in the given products or in the given
    /// invoice are checked. Only the first offending row is reported.
    /// </summary>
    private async Task<ResultModel> CheckRemainedBySerialStateAsync(List<long> productCodes, long factorSerial, long year, SqlConnection connection)
    {
        ResultModel result = new ResultModel();

        // Rows are matched on a key made of the product code, a space, the expiry date, a space
        // and the serial number, with missing parts treated as empty. The product codes are joined
        // into an inline IN list. A null or empty list leaves only the invoice-number filter.
        string sqlCommand = $"\r\n" +
            $"SELECT Code_kala\r\n" +
            $"      ,NameKala\r\n" +
            $"\t  ,ExpireDate\r\n" +
            $"\t  ,SerialNo\r\n" +
            $"\t  ,SumQty=Sum(Qty) \r\n" +
            $"  FROM V_RizFactorLight L \r\n" +
            $" WHERE L.StateMojodi>0 \r\n" +
            $"   AND (CHARINDEX('3',ISNULL(State_Serialkala,Space(0)))>0 or CHARINDEX('1',ISNULL(State_Serialkala,Space(0)))>0 or CHARINDEX('2',ISNULL(State_Serialkala,Space(0)))>0 )\r\n" +
            $"   And Salmali=@Year\r\n" +
            $"   AND CAST(L.Code_kala as varchar)+Space(1)+ISNULL(ExpireDate,'')+SPACE(1)+ISNULL(SerialNo,'') \r\n" +
            $"        IN ( \r\n" +
            $"\t\t\tSELECT CAST(Code_kala as varchar)+Space(1)+ISNULL(ExpireDate,'')+SPACE(1)+ISNULL(SerialNo,'') \r\n" +
            $"\t\t\t  FROM RizFactor \r\n" +
            $"             WHERE (\r\n" +
            $"                    {(productCodes?.Count > 0 ? "Code_kala IN (" + productCodes.Join(",") + ") OR " : "")}\r\n" +
            $"                    Factor_No=@FactorSerial)\r\n" +
            $"               AND SalMali=@Year\r\n" +
            $"\t\t     )\r\n" +
            $"    GROUP BY Code_kala, NameKala, ExpireDate,SerialNo\r\n" +
            $"    HAVING SUM(Qty)<0 \r\n" +
            $"  ";

        var data = await RepositoryServices.RunGetTempDataSetAsync<object>(connection, sqlCommand, new
        {
            Year = year,
            FactorSerial = factorSerial
        });
        // The message names the product and serial of the first row returned.
        if (data.Count > 0)
        {
            var productName = DataAccess.GetFieldValue(data, "NameKala", 0);
            var serialNo = DataAccess.GetFieldValue(data, "SerialNo", 0);

            result.Result = false;
            result.ErrorMessage.Add(string.Format(_translate.InvalidTracking, productName, serialNo));
        }

        return result;
    }

    /// <summary>
    /// Loads one unit through the shared sale query and returns null when no row matches.
    /// </summary>
    private async Task<UnitModel> GetUnitAsync(long unitCode)
    {
        string sqlcommand = _saleQuery.GetUnitSql();

        var result = (await RepositoryServices.RunGetTempDataSetAsync<UnitModel>(GetConnection(null),
                                                                  sqlcommand,
                                                                  new
                                                                  {
                                                                      UnitCode = unitCode
                                                                  })).FirstOrDefault();

        // A DecimalCount of -1 is stored as 0, so callers get a count of zero or more.
        if (result != null && result.DecimalCount == -1) result.DecimalCount = 0;

        return result;
    }
}
