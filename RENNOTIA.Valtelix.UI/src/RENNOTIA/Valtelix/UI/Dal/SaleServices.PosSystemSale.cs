/*
 * Turns one point-of-sale session into inventory, treasury and accounting records, with every
 * query and insert running on the single connection passed in. Sale rows for the session are
 * totalled per product, checked against store stock, placed on an inventory document and turned
 * into accounting articles. Receipts (the closing cash amount, each cheque, and card payments
 * totalled per bank) become a treasury document. That document's accounting articles join the
 * inventory ones in the caller's accounting document, which is then inserted and linked back to
 * the treasury record. Each failing step returns its ResultModel at once, so the later steps do
 * not run.
 */
using ClosedXML.Excel;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Data.SqlClient;
using Microsoft.FeatureManagement;
using Microsoft.FeatureManagement.Mvc;
using NReco.PdfGenerator;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Enums.Common;
using RENNOTIA.Valtelix.Domain.Enums.Sale;
using RENNOTIA.Valtelix.Domain.Interfaces.Common.Repositories;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.ViewModels;
using RENNOTIA.Valtelix.UI.ViewModels.DashboardDto;
using System.IO.Compression;
using System.Reflection.PortableExecutable;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Utils;
using static NReco.PdfGenerator.PdfPageOrientation;
using static RENNOTIA.Valtelix.Domain.DTO.KeysunModels.MokharedModels;
using static RENNOTIA.Valtelix.Domain.Enums.Common.AccessAndSecurity;
using static RENNOTIA.Valtelix.Domain.Enums.Sale.Setting;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager.ManageSystemSettingsCode;
namespace RENNOTIA.Valtelix.UI.Dal;
public partial class SaleServices :BaseService
{
    /// <summary>
    /// Fills and saves the caller's TrsSanad and AnHsdocument in place. ClosePrice only produces a
    /// cash receipt when it is positive, and CashDesk is stamped on the cash and cheque receipts.
    /// The result is that of the last step that ran.
    /// </summary>
    private async Task<ResultModel> SavePosSystemSaleAsync(SqlConnection connection, PosSystemDto Possystem, long CashDesk, decimal ClosePrice,DateTime CloseDate, TrsDocument TrsSanad, HsDocument AnHsdocument)
    {
        // If the session has no sale rows and no receipts, this object is returned exactly as
        // created.
        var returnValue = new ResultModel();
        // The sale query already multiplies every amount by Zarib_Arz, so all articles below are
        // tagged with this base currency.
        var baseCurrencyCode = LoginInfo.BaseCurrencyCode;
        var Ansanad = new AnDocument();

        Ansanad.Salmali = Possystem.Salmali;
        Ansanad.Date = CloseDate;
        // The document type is the top one under the Sale parent. SetChildAsync below loads its
        // settings, and IsEffectInventory and CustomerMoain are read later, so those loads must
        // come before the loop and the receipts.
        Ansanad.SanadType.Code = await GetTopDocumentTypeAsync(EnumManager.DocumentTypeParentCode.Sale.ToInt(-1), connection);
        Ansanad.Customer.Code = Possystem.Userinfo.Tarafhesab.Code;
        Ansanad.Summery = _translate.ClosingCashDesk;
        Ansanad.Anbar.Code = Possystem.Anbar.Code;
        Ansanad.SlCenter.Code = Possystem.SaleCenter.Code;

        await Ansanad.SanadType.SetChildAsync(_translate, connection);
        await Ansanad.Customer.SetChildAsync(connection);
        await Ansanad.SlCenter.SetChildAsync(connection);
        #region "حسابداری تعداد ، مبالغ"
        // Totals the session's lines with CodeMoadel = 1 per product, unit, identifier and part.
        // Quantities use ABS, ZaribTabdil is fixed at 1, and Fi is the average price with a
        // zero-quantity guard. Example: lines of 3 units at 300 and 2 units at 200 give SumMablagh
        // 500, QtyOut 5 and Fi 100. Khales is the sum minus discount plus both levies.
        string sqlCommand = @" 
                SELECT CodeKala = Rz.Code_Kala
                      ,CodeUnit = Ka.Unit
                      ,ZaribTabdil = 1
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
                  LEFT JOIN An_PartProperty Pr ON Pr.Code = Rz.CodePartProperty
                 WHERE Rz.CodeposSystem = @PosSystemCode
                   AND CodeMoadel = 1
                 GROUP BY Code_Kala,Ka.Unit,Ka.IsServices,Rz.Shenaseh,ISNULL(Pr.Name,Rz.NameKala),Rz.CodePartProperty 
            ";
        // Built with the same dependencies as this service. It is used for detail levels and for
        // the final accounting insert.
        var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
        var dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        // With no sale rows, Ansanad.Details stays empty, no inventory articles are made, and the
        // accounting document is later labelled as coming from treasury.
        if (dataset.Count > 0) {
            var productList = new List<SaleArticleProduct>();
            for (int i = 0; i <= dataset.Count - 1; i++) {
                var unitCode = DataAccess.GetFieldValue(dataset, "CodeUnit", i).ToLong();
                var productCode = DataAccess.GetFieldValue(dataset, "CodeKala", i).ToLong();
                #region "بررسی توقف"
                // Stock is only checked when the document type affects inventory and the product
                // is not a service.
                if (Ansanad.SanadType.IsEffectInventory) {
                    var isServices = DataAccess.GetFieldValue(dataset, "IsServices", i).ToBool(false);
                    if (!isServices) {
                        var productId =DataAccess.GetFieldValue(dataset, "ProductId", i).ToStringEmpty();
                        var codePart = DataAccess.GetFieldValue(dataset, "CodePart", i).ToLong(-1);
                        var productName = DataAccess.GetFieldValue(dataset, "ProductName", i).ToStringEmpty();
                        #region "گزارش و کنترل موجودی"
                        // A negative stock aborts the method with a message that names the product
                        // and the store. Up to this point the method has only read data and
                        // written nothing.
                        decimal storeStock = await GetProductStockAsync(productCode.ToLong(),productId, unitCode, Ansanad.Anbar.Code, "", "", connection);
                        if (storeStock < 0) {
                            var storeName = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT Name FROM Anbar WHERE Code=@StoreCode", new { StoreCode = Ansanad.Anbar.Code })).ToStringEmpty();
                            returnValue.Result = false;
                            returnValue.ErrorMessage.Add(string.Format(_translate.Format_Inventory_Stock_NotEnoughPos, productName, storeName));
                            return returnValue;
                        }
                        #endregion
                    }
                }
                #endregion
                // One inventory article is created per aggregated row, carrying the row's totals
                // in base currency.
                var Artikl = new SaleDocumentArtiklDto();
                #region "آیتم های سند فروش"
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
                #endregion
            }
            // Converts the assembled inventory document into accounting articles, collected in
            // accArticleList. A failure is returned unchanged.
            var accArticleList = new List<HsArtikle>();
            returnValue=await GetAnDocumentHsArtiklsShopModeAsync(connection, Ansanad, 0, accArticleList);
            if (!returnValue.Result) return returnValue;
            // Detail levels are set on the articles before they are merged into the caller's
            // accounting document.
            await accountingServices.SetSanadDetailSTafsillevelAsync(accArticleList, connection);
            AnHsdocument.Artikle.AddRange(accArticleList);
        }
        #endregion
        #region "حسابداری بابت مبالغ تسویه"
        // The treasury document shares the inventory document's financial year and closing date.
        TrsSanad.Salmali = Ansanad.Salmali;
        TrsSanad.DocDate = Ansanad.Date;
        var payReceiveArticleList = new List<PayReceiveArticleParamModel>();
        #region ' دریافت نقدی بابت بستن صندوق فروشگاه
        // A zero or negative closing amount adds no cash receipt. Each receipt kind uses its own
        // TrsType value: 0 here, 2 for cheques, 1 for cards.
        if (ClosePrice > 0) {
            var payReceiveArticle = new PayReceiveArticleParamModel();
            payReceiveArticle.TrsOperationType = RENNOTIA.Valtelix.Domain.Enums.Treasury.TrsOperationType.PayReceiveArticle;
            payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
            payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
            payReceiveArticle.TrsType = 0;
            payReceiveArticle.Price = ClosePrice;
            payReceiveArticle.CashDeskCode = CashDesk;
            payReceiveArticle.Summery = _translate.ForReceiveCashFromSettlementOfCashDeskWithNumber +" "+ Possystem.Code;
            payReceiveArticleList.Add(payReceiveArticle);
        }
        #endregion
        #region '  بابت بستن صندوق فروشگاه POS دريافت ابزار مالی با نوع پرداخت چک
        // Cheques are not grouped, so each cheque gets its own receipt article with its own
        // tracking code, tracking date and bank name.
        sqlCommand = @" 
                SELECT P.Mablagh
                      ,P.TrackingDate
                      ,P.CodePeigiri
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.Salmali = P.SalMali AND Fc.Code = P.Codesanad  
                 INNER JOIN FactorTypes Ft WITH(NOLOCK) ON Ft.Code = Fc.State 
                 WHERE Fc.Codepossystem = @PosSystemCode
                   AND P.CodeNoeePardakht = 2 
                   AND Ft.CodeMoadel = 1
            ";
        dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        if (dataset.Count > 0) {
            for (int i = 0; i <= dataset.Count - 1; i++) {
                var payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = RENNOTIA.Valtelix.Domain.Enums.Treasury.TrsOperationType.PayReceiveArticle;
                payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 2;
                payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                payReceiveArticle.CashDeskCode = CashDesk;
                payReceiveArticle.TrackingCode = DataAccess.GetFieldValue(dataset, "CodePeigiri", i).ToStringEmpty();
                payReceiveArticle.TrackingDate = DataAccess.GetFieldValue(dataset, "TrackingDate", i).ToDateTime()?.GetSystemDate();
                payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                payReceiveArticle.Summery = _translate.ForReceiveCheckFromSettlementOfStoreCashDeskWithNumber + " " + Possystem.Code;
                payReceiveArticleList.Add(payReceiveArticle);
            }
        }
        #endregion
        #region 'بابت بستن صندوق فروشگاه POS دريافت ابزار مالی با نوع پرداخت کارت بانکی
        // Card payments are totalled per bank. Example: payments of 50 and 30 to one bank and 20
        // to another give two receipts, 80 and 20.
        sqlCommand = @"
                SELECT P.CodeBank
                      ,MABLAGH = SUM(Mablagh)
                      ,P.NameBank 
                  FROM sl_payinfo P WITH(NOLOCK) 
                 INNER JOIN Factor Fc WITH(NOLOCK) ON Fc.SalMali = P.SalMali AND Fc.Code = P.CodeSanad 
                 INNER JOIN FactorTypes FT WITH(NOLOCK) ON FT.Code = FC.State 
                 WHERE Fc.Codepossystem = @PosSystemCode
                   AND P.CodeNoeePardakht = 3 
                   AND Ft.CodeMoadel = 1
                 GROUP BY P.CodeBank, P.NameBank 
            ";
        dataset = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand, new { PosSystemCode = Possystem.Code });
        if (dataset.Count > 0) {
            for (int i = 0; i <= dataset.Count - 1; i++) {
                var payReceiveArticle = new PayReceiveArticleParamModel();
                payReceiveArticle.TrsOperationType = RENNOTIA.Valtelix.Domain.Enums.Treasury.TrsOperationType.PayReceiveArticle;
                payReceiveArticle.CustomerCode = Possystem.Userinfo.Tarafhesab.Code;
                payReceiveArticle.FromMoainCode = Ansanad.SanadType.CustomerMoain.Code;
                payReceiveArticle.TrsType = 1;
                payReceiveArticle.Price = DataAccess.GetFieldValue(dataset, "Mablagh", i).ToDecimal(-1);
                payReceiveArticle.BankCode = DataAccess.GetFieldValue(dataset, "CodeBank", i).ToLong(-1);
                payReceiveArticle.ChequeBankName = DataAccess.GetFieldValue(dataset, "NameBank", i).ToStringEmpty();
                payReceiveArticle.Summery = _translate.ForDepositToCardReaderBankOfStoreCashDeskWithNumber + " " + Possystem.Code;
                payReceiveArticleList.Add(payReceiveArticle);
            }
        }
        #endregion
        // A treasury document is only mapped, validated and inserted when at least one receipt
        // exists. Its accounting articles go into a separate HsDocument first and are then merged
        // into AnHsdocument, so a single accounting document covers both sales and receipts.
        if (payReceiveArticleList.Count > 0) {
            var trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            var HsTrsdocument = new HsDocument();
            TrsSanad.TrsDetail = await trsServices.MappingTrsArtikles(payReceiveArticleList, connection, false);
            // Validation runs before insertion, so invalid treasury data stops the method before
            // any treasury record is written.
            returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
            if (!returnValue.Result) return returnValue;
            returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, HsTrsdocument,"Sale");
            if (!returnValue.Result) return returnValue;
            // CodeAtfSanad is read after the insert, which is the step expected to have filled it
            // in.
            returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
            AnHsdocument.Artikle.AddRange(HsTrsdocument.Artikle);
        }
        #endregion
        #region "ثبت سند حسابداری"
        // Nothing is inserted when neither sales nor receipts produced any accounting articles.
        if (AnHsdocument.Artikle.Count > 0) {
            // Rows are sorted ascending by Bastankar and then by Moain code, so rows with a
            // Bastankar of 0 come first.
            AnHsdocument.Artikle = AnHsdocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
            AnHsdocument.SalMali = LoginInfo.CurrentYear;
            // The source is "Sale" when any inventory article exists and "Trs" otherwise. The
            // summary below follows the same choice.
            AnHsdocument.SystemSanad = Ansanad.Details.Count > 0 ? "Sale" : "Trs"; 
            AnHsdocument.SaderKonandeh = LoginInfo.UserName;
            AnHsdocument.CodeSanadType = 1;  // حسابداری
            AnHsdocument.Doc_DateM = Ansanad.Date;
            AnHsdocument.Summery = (Ansanad.Details.Count > 0 ? _translate.IssuedFromSalesSystemToClosingStoreCashDeskWithNumber : _translate.IssuedFromTrsSystemToClosingStoreCashDeskWithNumber) + " " + Possystem.Code;
            // A branch code that is zero, negative or cannot be converted is stored as -1.
            AnHsdocument.CodeOwnerShobeh =LoginInfo.BranchCode.ToLong(-1)<=0? -1:LoginInfo.BranchCode.ToLong(-1);
            // This result replaces returnValue, including any treasury messages added above.
            returnValue= await accountingServices.InsertDocumentServisecAsync(connection, AnHsdocument, "", false);
            if (!returnValue.Result) return returnValue;
            #region "کد سند حساب در اسناد خزانه"
            // TrsSanad.Code is only positive once a treasury document exists. This update needs
            // the accounting code that the insert just assigned, so it must run after that insert.
            if (TrsSanad.Code > 0) {
                sqlCommand = @" 
                        UPDATE Trs_SanadS 
                           SET CodeHs_Sanad = @AccDocumentCode 
                         WHERE Code = @TrsDocumentCode 
                    ";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccDocumentCode = AnHsdocument.Code, TrsDocumentCode = TrsSanad.Code });
            }
            #endregion
        }
        #endregion
        // Returns the result of the last step that ran: the accounting insert, the treasury
        // insert, the article conversion, or the untouched initial result.
        return returnValue;
    }
}
