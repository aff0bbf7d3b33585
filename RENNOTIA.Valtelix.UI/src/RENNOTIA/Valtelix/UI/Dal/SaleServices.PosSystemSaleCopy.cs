/*
 * Closes a point-of-sale session by turning its sales and payments into ledger documents on the
 * caller's open connection. First it builds an inventory sale document from the session's sale
 * lines, aggregated per product, and checks stock. That document is converted into accounting
 * articles, which are added to AnHsdocument. Next it gathers pay/receive articles from the closing
 * cash amount, from individual cheque rows and from card-reader rows summed per bank, and inserts
 * them as a treasury document whose own accounting articles join the same list. Finally it inserts
 * one accounting document holding every article and links the treasury document to it. Any failing
 * step returns its ResultModel at once, so later steps do not run.
 */
using RENNOTIA.Valtelix.UI.Interop;
using Database.Domain.DatabaseFiles;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Domain.Accounting;
using global::Utils;
using MethodResultState = RENNOTIA.Valtelix.UI.Models.MethodResultState;
using ResultModel = RENNOTIA.Valtelix.UI.Models.ResultModel;
using ValidationUtility = Microsoft.ApplicationBlocks.Data.ValidationUtility;
using SqlHelper = Microsoft.ApplicationBlocks.Data.SqlHelper;
using NumberToWord = Utils.NumberToWord;
using Base64Encoder = Utils.Base64Encoder;
using TextToNumber = Utils.TextToNumber;
using EnumHelper = Utils.EnumHelper;
using SqlExpression = Database.Domain.DatabaseFiles.SqlExpression;
using ProfileDal = RENNOTIA.Valtelix.UI.Dal.CrmSystemServices;
using Profile = RENNOTIA.Valtelix.UI.Properties.App;
using CacheDataDictionary = RENNOTIA.Valtelix.UI.Models.CacheDataDictionary;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;


namespace RENNOTIA.Valtelix.UI.Dal;



public partial class SaleServices : BaseService
{
    #region " SavePosSystemSale "

    /// <summary>
    /// TrsSanad and AnHsdocument come from the caller and are filled in here. ClosePrice is the
    /// cash amount to receive, CloseDate becomes the date of every document, and CashDesk is set on
    /// each payment article.
    /// </summary>
    private async Task<ResultModel> SavePosSystemSaleAsync(SqlConnection connection, PosSystemDto Possystem, long CashDesk,
                                                                     decimal ClosePrice, DateTime CloseDate, TrsDocument TrsSanad, HsDocument AnHsdocument)
    {
        var returnValue = new ResultModel();

        // The sale query below already multiplies every amount by Zarib_Arz, so every detail line
        // is tagged with the base currency rather than the currency of the original sale.
        var baseCurrencyCode = LoginInfo.BaseCurrencyCode;
        var Ansanad = new AnDocument();
        Ansanad.Salmali = Possystem.Salmali;
        Ansanad.Date = CloseDate;
        // The type code comes from the top document type under the Sale parent. The SetChildAsync
        // calls below run before the loop and the payment blocks read SanadType.IsEffectInventory
        // and SanadType.CustomerMoain.
        Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.Sale.ToInt(), connection);
        Ansanad.Customer.Code = Possystem.Userinfo.Tarafhesab.Code;
        Ansanad.Summery = _translate.ClosingCashDesk;
        Ansanad.Anbar.Code = Possystem.Anbar.Code;
        Ansanad.SlCenter.Code = Possystem.SaleCenter.Code;
        await Ansanad.SanadType.SetChildAsync(_translate, connection);
        await Ansanad.Customer.SetChildAsync(connection);
        await Ansanad.SlCenter.SetChildAsync(connection);
        // Returns one row per product, unit, product id and part property for the session's lines
        // with CodeMoadel = 1. Amounts are converted by Zarib_Arz and quantities are made absolute
        // before summing. For example, 3 units worth 300 at rate 1 plus 2 units worth 100 at rate
        // 2 give SumMablagh 500, QtyOut 5 and Fi 100. Fi is 0 when the quantity sum is 0, which
        // avoids a division by zero. ZaribTabdil is fixed at 1 because the unit is the product's
        // own Ka.Unit.
        string sqlCommand = " \r\n" +
                            "                SELECT CodeKala = Rz.Code_Kala\r\n" +
                            "                      ,CodeUnit = Ka.Unit\r\n" +
                            "                      ,ZaribTabdil = 1\r\n" +
                            "                      ,SumMablagh = SUM(SumMablagh * Zarib_Arz)\r\n" +
                            "                      ,QtyOut = SUM(ABS(QtyMain))\r\n" +
                            "                      ,QtyIn = 0\r\n" +
                            "                      ,Takhfif_Riz = SUM(Takhfif_Riz * Zarib_Arz)\r\n" +
                            "                      ,Avarez = SUM(MablaghAvarez * Zarib_Arz)\r\n" +
                            "                      ,Maliyat = SUM(MablaghMaliyat * Zarib_Arz)\r\n" +
                            "                      ,Khales = SUM(SumMablagh * Zarib_Arz) - SUM(Takhfif_Riz * Zarib_Arz) + SUM(MablaghAvarez * Zarib_Arz) + SUM(MablaghMaliyat * Zarib_Arz)\r\n" +
                            "                      ,Fi = CASE \r\n" +
                            "                                WHEN SUM(ABS(QtyMain)) = 0 THEN 0 \r\n" +
                            "                                ELSE (SUM(SumMablagh * Zarib_Arz)/SUM(ABS(QtyMain)) ) \r\n" +
                            "                            END\r\n" +
                            "                      ,Ka.IsServices\r\n" +
                            "                      ,ProductId = Rz.Shenaseh\r\n" +
                            "                      ,ProductName = ISNULL(Pr.Name,Rz.NameKala)\r\n" +
                            "                      ,CodePart = Rz.CodePartProperty\r\n" +
                            "                  FROM v_An_RizSanad1 RZ WITH(NOLOCK) \r\n" +
                            "                 INNER JOIN kala KA ON KA.Code=RZ.Code_kala \r\n" +
                            "                  LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty\r\n" +
                            "                 WHERE Rz.CodeposSystem = @PosSystemCode\r\n" +
                            "                   AND CodeMoadel = 1\r\n" +
                            "                 GROUP BY Code_Kala,Ka.Unit,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty \r\n" +
                            "            ";

        // One instance serves both the tafsil-level step for the sale articles and the final
        // accounting insert.
        AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper,
                                                                                   _translate, _keysunService, _taxService);

        // The anonymous object supplies @PosSystemCode. The same parameter object shape is reused
        // for the two payment queries.
        var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        if (dataset.Count > 0) {
            // The condition !(i > Count - 1) is the same as i < Count, so every row is visited
            // once.
            for (int i = 0; !(i > (dataset.Count - 1)); i++) {
                long unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong(-1);
                long productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong(-1);

                // Stock is checked only when the document type affects inventory, and only for
                // products that are not services.
                if (Ansanad.SanadType.IsEffectInventory) {
                    bool isServices = DataAccess.GetFieldValue(dataset, "IsServices", i).ToBool(false);
                    if(!isServices) {
                        string productId = DataAccess.GetFieldValue(dataset, "ProductId", i).ToStringEmpty();
                        string productName = DataAccess.GetFieldValue(dataset, "ProductName", i).ToStringEmpty();

                        // If any product's stock in the session's store is negative, the method
                        // returns an error naming the product and the store before it has inserted
                        // anything.
                        decimal storeStock = await GetProductStockAsync(productCode, productId, unitCode, Ansanad.Anbar.Code, "", "", connection);
                        if (storeStock < 0) {
                            string storeName = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT Name FROM Anbar WHERE Code=@StoreCode", new { StoreCode = Ansanad.Anbar.Code })).ToStringEmpty();
                            returnValue.Result = false;
                            returnValue.ErrorMessage.Add(string.Format(
                                _translate.Format_Inventory_Stock_NotEnoughPos,
                                productName, 
                                storeName));

                            return returnValue;
                        } 
                    }
                    
                }

                // Each grouped row becomes one detail line. A missing numeric field becomes -1
                // through the ToDecimal(-1) and ToLong(-1) defaults.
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
                Artikl.Currency.Code = baseCurrencyCode;
                Ansanad.Details.Add(Artikl);

            }

            // The sale document's lines are turned into accounting articles in accArticleList,
            // with 0m passed as the second value. A failure ends the method before any payment is
            // processed.
            var accArticleList = new List<HsArtikle>();
            returnValue = await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0m, accArticleList);
            if (!returnValue.Result)
                return returnValue;
            // Tafsil levels are set on the sale articles before they are merged into AnHsdocument,
            // so the treasury articles added later are not passed through this call.
            await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
            AnHsdocument.Artikle.AddRange(accArticleList);
        }

        // The treasury document shares the sale document's fiscal year and close date.
        TrsSanad.Salmali = Ansanad.Salmali;
        TrsSanad.DocDate = Ansanad.Date;
        var payReceiveArticleList = new List<PayReceiveArticleParamModel>();
        // A cash row is added only for a positive close price, so zero or negative amounts produce
        // no cash article. It gets TrsType 0, the cheque rows below get 2 and the bank rows get 1.
        if (ClosePrice > 0) {
            var payReceiveArticle = new PayReceiveArticleParamModel();
            payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.PaymentOptions;
            payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
            payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
            payReceiveArticle.TrsType = 0;
            payReceiveArticle.Price = ClosePrice;
            payReceiveArticle.CashDeskCode = CashDesk;
            payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber + " " + Possystem.Code.ToString();
            payReceiveArticleList.Add(payReceiveArticle);
        }
        // Cheque payments (CodeNoeePardakht = 2) are read row by row without grouping, so each
        // article keeps its own tracking code, tracking date and bank name.
        sqlCommand = " \r\n" +
                     "                SELECT P.Mablagh\r\n" +
                     "                      ,P.TrackingDate\r\n" +
                     "                      ,P.CodePeigiri\r\n" +
                     "                      ,P.NameBank \r\n" +
                     "                  FROM sl_payinfo P WITH(NOLOCK) \r\n" +
                     "                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  \r\n" +
                     "                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State \r\n" +
                     "                 WHERE Fc.Codepossystem = @PosSystemCode\r\n" +
                     "                   AND P.CodeNoeePardakht = 2 \r\n" +
                     "                   AND Ft.CodeMoadel = 1\r\n" +
                     "            ";
        dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        if (dataset.Count > 0) {
            for (int i = 0; !(i > (dataset.Count - 1)); i++) {
                var payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.PaymentOptions;
                payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 2;
                payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                payReceiveArticle.CashDeskCode = CashDesk;
                payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                // A null or unparsable tracking date leaves TrackingDate null instead of failing.
                payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber + " " + Possystem.Code.ToString();
                payReceiveArticleList.Add(payReceiveArticle);
            }
        }

        // Card-reader payments (CodeNoeePardakht = 3) are summed per bank. For example, rows of
        // 100 and 200 for bank 5 and 50 for bank 7 give two articles, of 300 and 50.
        sqlCommand = "\r\n" +
                     "                SELECT P.CodeBank\r\n" +
                     "                      ,MABLAGH = SUM(Mablagh)\r\n" +
                     "                      ,P.NameBank \r\n" +
                     "                  FROM sl_payinfo P WITH(NOLOCK) \r\n" +
                     "                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad \r\n" +
                     "                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State \r\n" +
                     "                 WHERE Fc.Codepossystem = @PosSystemCode\r\n" +
                     "                   AND P.CodeNoeePardakht = 3 \r\n" +
                     "                   AND Ft.CodeMoadel = 1\r\n" +
                     "                 GROUP BY P.CodeBank, P.NameBank \r\n" +
                     "            ";
        dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        if (dataset.Count > 0) {
            for (int i = 0; !(i > (dataset.Count - 1)); i++) {
                var payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = Domain.Enums.Treasury.TrsOperationType.PaymentOptions;
                payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 1;
                payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1);
                payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber + " " + Possystem.Code.ToString();
                payReceiveArticleList.Add(payReceiveArticle);
            }
        }

        // A treasury document is created only when at least one payment article exists. Otherwise
        // TrsSanad is left unsaved and the link update at the end is skipped.
        if (payReceiveArticleList.Count > 0) {
            TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper,
                                                                    _translate, _keysunService, _taxService);

            // This document only collects the accounting articles that the treasury insert
            // produces. It is never inserted itself; its articles are moved into AnHsdocument.
            var HsTrsdocument = new HsDocument();
            TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
            // The treasury document is validated after its details are mapped and before it is
            // inserted. A validation failure returns before any treasury write.
            returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
            if(!returnValue.Result)
                return returnValue;
            returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument, "Sale");
            if (!returnValue.Result)
                return returnValue;
            // CodeAtfSanad is read after the insert, so the message reports the number assigned by
            // InsertTrsSanadServices2Async.
            returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));


            AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);

        }

        // One accounting document carries both the sale articles and the treasury articles. If
        // neither step produced any, nothing is inserted and no link is made.
        if (AnHsdocument.Artikle.Count > 0) {

            // Articles are ordered by Bastankar and then by Moain code before insertion.
            AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
            AnHsdocument.SalMali = LoginInfo.CurrentYear;
            // The document is labelled "Sale" when the session had sale lines, and "Trs" when only
            // payments produced articles. The summary text below follows the same choice.
            AnHsdocument.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs";
            AnHsdocument.SaderKonandeh = LoginInfo.UserName;
            AnHsdocument.CodeSanadType = 1;
            AnHsdocument.Doc_DateM = Ansanad.Date;
            AnHsdocument.Summery = (Ansanad.Details.Count > 0 ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber) + " " + Possystem.Code.ToString();
            // A branch code that is missing, unparsable or not positive is stored as -1.
            AnHsdocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);

            returnValue = await accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument);
            if (!returnValue.Result)
                return returnValue;

            // A TrsSanad.Code above zero marks a treasury document saved earlier in this call.
            // That row is updated to point at the new accounting document's code.
            if(TrsSanad.Code > 0) { 
                sqlCommand = " \r\n" +
                            "                        UPDATE Trs_SanadS \r\n" +
                            "                           SET CodeHs_Sanad = @AccDocumentCode \r\n" +
                            "                         WHERE Code = @TrsDocumentCode \r\n" +
                            "                    ";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccDocumentCode = AnHsdocument.Code, TrsDocumentCode = TrsSanad.Code });
            }
        }

        // On a full run this is the result of the accounting insert. When no articles were
        // produced, it is the result of the last step that ran, or the initial empty result.
        return returnValue;
    }
    #endregion
}
