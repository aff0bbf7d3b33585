/*
 * Handles a group of sale operations: tax updates, product turnover listing, posting selected
 * turnover rows to an accounting document and removing it again, reserve inserts, and helpers for
 * sale documents. Several methods flatten a list of details into numbered SQL parameters and pass
 * the same count to a query builder, so one batch statement can address every row. Turnover rows
 * come from the same query in two places: GetProductTurnoverListAsync lists them for display, and
 * InsertStoreAccDocumentAsync reads them again to build balanced debit and credit articles.
 * InsertStoreAccDocumentAsync stamps the new document code on RizFactor rows, and
 * DeleteStoreAccDocumentAsync clears that link, each inside a TransactionScope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Models;
using Utils;
using RENNOTIA.Valtelix.Domain.Entities;
using RENNOTIA.Valtelix.UI.Services;
using ClosedXML.Excel;
using NReco.PdfGenerator;
using MediatR;
using System.ComponentModel.DataAnnotations;
using WebOptimizer;
using System.Transactions;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        #region tax

        /// <summary>
        /// Validates the tax, then saves the tax header, its detail rows and a log entry as one
        /// command. An invalid model is returned unchanged, carrying the messages ValidationTax put
        /// on it.
        /// </summary>
        public async Task<ResultModel> UpdateTaxAsync(TaxViewModel tax)
        {
            ResultModel returnValue = ValidationTax(tax);
            if (returnValue.Result.Not()) return returnValue;
            Dictionary<string, object> sqlParam = TeamTools.GetDictionary(new { tax.Tax.Code, tax.Tax.Name, tax.Tax.Description });
            // Each detail gets keys with its index as suffix, so two details give TaxValue0 and
            // TaxValue1, TollValue0 and TollValue1, and so on. The same detail count is passed to
            // GetUpdateTaxListSql below.
            for (var i = 0; i < tax.TaxDetailList.Count; i++)
            {
                sqlParam.Add("TaxValue" + i, tax.TaxDetailList[i].TaxValue);
                sqlParam.Add("TollValue" + i, tax.TaxDetailList[i].TollValue);
                sqlParam.Add("Description" + i, tax.TaxDetailList[i].Description);
                // The local date string is converted to a system date before it is bound.
                sqlParam.Add("FromDate" + i, tax.TaxDetailList[i].FromDateLocal.GetSystemDate());
            }
            // The log statement is appended to the update SQL, so RunExecuteCommandWithTranAsync
            // runs the update and its log entry in one transaction. "@Code" refers to the Code key
            // taken from the tax header.
            string sqlLog = _generalQuery.InsertLogSql("Sl_tax", "Code", null, "Edit", _translate.EditValueAdded, "@Code", sqlParam);
            var sqlCommand = _saleQuery.GetUpdateTaxListSql(tax.TaxFactorCodeList, tax.TaxDetailList.Count) + sqlLog;
            await RepositoryServices.RunExecuteCommandWithTranAsync(connection: GetConnection(), sqlCommand, sqlParam);
            returnValue.FinalMessage.Add(_translate.EditValueAddedWasSuccessful);

            return returnValue;
        }


        #endregion

        #region product turnover

        /// <summary>
        /// Returns turnover rows for a date range and filters. Normally the result is one page,
        /// chosen by pageNo and shaped by sort and filter. When actionFooter is given, the query is
        /// wrapped by GetActionFooterSql and runs without paging.
        /// </summary>
        public async Task<List<ProductTurnoverModel>> GetProductTurnoverListAsync(string fromDate, string toDate, long productGroupCode, long? documentTypeCode, bool? haveDocument, long? accDocumnetCode, string filter, string sort, int pageNo, string actionFooter = null)
        {
            string sqlCommand = _saleQuery.GetProductTurnoverListSql(fromDate, toDate, productGroupCode, haveDocument, accDocumnetCode, documentTypeCode);
            var sqlParam = new { accDocumnetCode, productGroupCode, documentTypeCode };
            List<ProductTurnoverModel> result = new List<ProductTurnoverModel>();
            // The footer path passes filter into the wrapped SQL itself, so sort and pageNo are
            // not used there.
            if (actionFooter.IsNotEmpty())
            {
                sqlCommand = _generalQuery.GetActionFooterSql(actionFooter, sqlCommand, filter);
                result = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverModel>(GetConnection(), sqlCommand, sqlParam);
            }
            else
                result = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverModel>(GetConnection(), sqlCommand, pageNo,
            sort, filter, param: sqlParam);
            // Every row is given the base currency decimal count and a local form of its factor
            // date. A null FactorDate leaves FactorDateLocal null.
            int baseDecimalCount = LoginInfo.BaseCurrencyDecimalCount;
            foreach (var item in result)
            {
                item.FactorDateLocal = item.FactorDate?.GetSystemDate();
                item.CurrencyDecimalCount = baseDecimalCount;
            }
            return result;
        }

        /// <summary>
        /// Builds one accounting document for the selected factor articles. The document has a
        /// debit line and a credit line for each recognised row. The document is then inserted and
        /// linked back to the articles, all inside one transaction.
        /// </summary>
        public async Task<ResultModel> InsertStoreAccDocumentAsync(List<long> factorArticleCodeList, string documentDate, string summery)
        {
            ResultModel returnValue = new ResultModel();
            // An empty selection or a blank date stops here with a translated error, before any
            // query runs.
            if (factorArticleCodeList.Count == 0)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.NoArticleSelected);
                return returnValue;
            }
            if (documentDate.IsEmpty())
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(_translate.DocumentDateInvalid);
                return returnValue;
            }
            HsDocument hsdocumend = new HsDocument();
            hsdocumend.SalMali = LoginInfo.CurrentYear;
            // "Anbar" is the same system name DeleteStoreAccDocumentAsync passes when it removes
            // these documents.
            hsdocumend.SystemSanad = "Anbar";
            hsdocumend.SaderKonandeh = LoginInfo.UserName;
            hsdocumend.CodeSanadType = 1;
            hsdocumend.Doc_DateM = documentDate.GetSystemDate().Value;
            hsdocumend.Summery = summery + " " + _translate.IssuedFromStoreSystem;
            // A branch code of zero or less becomes -1. For example, 0 gives -1 and 5 stays 5.
            hsdocumend.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong() <= 0 ? -1 : LoginInfo.BranchCode.ToLong();
            // Reuses the turnover query with empty dates and haveDocument false, then keeps only
            // the chosen articles. For example, codes 12 and 15 become "IN (12,15)". The codes are
            // longs, so they are inlined as numbers.
            string sqlCommand = @$"
                SELECT * FROM ({_saleQuery.GetProductTurnoverListSql("", "", null, false, null, null)})T 
                 WHERE ArticleCode IN ({factorArticleCodeList.Join(",")})
            ";
            List<ProductTurnoverAccountModel> detailDataset = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverAccountModel>(GetConnection(), sqlCommand);
            List<HsArtikle> hsArticleList = new List<HsArtikle>();
            // Each row yields a debit article and a credit article for the same amount, so every
            // row balances on its own. Both articles carry the same summary and the same four
            // tafsil codes.
            foreach (ProductTurnoverAccountModel item in detailDataset)
            {
                HsArtikle hsArticle = new HsArtikle();
                hsArticle.Summery = string.Format(_translate.Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice, item.DocumentTypeName, item.FactorSerial, item.ProductName);
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.StockTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.ShoppingCenterTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode2.ToLong() });
                HsArtikle hsArticleInverse = new HsArtikle();
                hsArticleInverse.Summery = string.Format(_translate.Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice, item.DocumentTypeName, item.FactorSerial, item.ProductName);
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.StockTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.ShoppingCenterTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode2.ToLong() });
                // The parent document type decides which ledgers are debited and credited, and
                // whether PriceOut or PriceIn is the amount. A type that matches no case adds no
                // articles for that row.
                switch (item.DocumentTypeParentCode)
                {
                    // For these sale and dispatch types, the final-price ledger is debited and
                    // stock is credited, using PriceOut.
                    case (long)FactorType.SalPish_Factor:
                    case (long)FactorType.SalSarresid:
                    case (long)FactorType.Sal_Factor:
                    case (long)FactorType.Sal_Ersal:
                    case (long)FactorType.SalAmani_Ersal:
                    case (long)FactorType.BarBargibari:
                        hsArticle.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticle.Tafsil.Code = item.FinalPriceTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        // The stock tafsil is put on the credit line only if the view lists it
                        // under the stock moain with a CodeShenavar that starts with 992.
                        // Otherwise Tafsil.Code is left as the article created it.
                        sqlCommand = @" 
                            SELECT COUNT(*) 
                              FROM [dbo].[VTblTafziliShenaverLInGrpMoian] 
                             WHERE CodeMoain = @StockMoainCode
                               AND Code = @StockTafsilCode
                               AND LEFT(CodeShenavar,3) = 992 
                        ";
                        // Runs once for each row of these types, on its own connection. It runs
                        // before the transaction below is opened.
                        long count = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand, new { item.StockTafsilCode, item.StockMoainCode })).ToLong();
                        if (count > 0)
                            hsArticleInverse.Tafsil.Code = item.StockTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // For a purchase, stock is debited and the InOut ledger with its tafsil is
                    // credited, using PriceIn.
                    case (long)FactorType.Buy_Factor:
                        hsArticle.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticle.Badahkar = item.PriceIn;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.InOutMoainCode.ToLong();
                        hsArticleInverse.Tafsil.Code = item.InOutTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceIn;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // Debits the customer moain and credits stock with PriceOut. Neither line sets
                    // a Tafsil.Code.
                    case (long)FactorType.Sarresid_Anbar:
                        hsArticle.Moain.Code = item.CustomerMoainCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // For these types, stock is debited and the final-price ledger is credited
                    // with PriceIn. This is the reverse of the sale case.
                    case (long)FactorType.SalBarg:
                    case (long)FactorType.BarGheymat:
                    case (long)FactorType.SalAmani:
                        hsArticle.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticle.Badahkar = item.PriceIn;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticleInverse.Tafsil.Code = item.FinalPriceTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceIn;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // Same direction as the sale case, except the stock credit line never gets a
                    // tafsil.
                    case (long)FactorType.SalAmani_Ganj:
                    case (long)FactorType.BeAmanat_Mostaghim:
                        hsArticle.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticle.Tafsil.Code = item.FinalPriceTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // Debits the InOut ledger and its tafsil and credits stock, using PriceOut.
                    case (long)FactorType.BeAmanat_GheyerMostaghim:
                        hsArticle.Moain.Code = item.InOutMoainCode.ToLong();
                        hsArticle.Tafsil.Code = item.InOutTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    // Posts the same lines as the Buy_Factor case, with PriceIn on both sides.
                    case (long)FactorType.Sarresid_Buy:
                        hsArticle.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticle.Badahkar = item.PriceIn;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);
                        hsArticleInverse.Moain.Code = item.InOutMoainCode.ToLong();
                        hsArticleInverse.Tafsil.Code = item.InOutTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceIn;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                }
            }

            // Built from the same dependencies this service holds, so the accounting code works
            // under the same user context.
            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService,
               _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            using TransactionScope transaction = new(
                TransactionScopeOption.Required,
                TimeSpan.FromHours(1),
                TransactionScopeAsyncFlowOption.Enabled);
            // The connection is opened inside the scope, so the document insert and the RizFactor
            // update commit or roll back together. The one-hour timeout covers large selections,
            // and async flow keeps the scope across awaits.
            await using (var connection = GetConnection())
            {
                await connection.OpenAsync();
                // Runs on the article list before it is attached to the document and inserted.
                await accountingServices.SetSanadDetailSTafsillevelAsync(hsArticleList, connection);
                hsdocumend.Artikle = hsArticleList;
                returnValue = await accountingServices.InsertDocumentServisecAsync(connection, hsdocumend, "", false);
                // Returning here skips transaction.Complete, so disposing the scope rolls back
                // anything written so far.
                if (returnValue.Result.Not()) return returnValue;
                // Links the selected factor articles to the new document through hsdocumend.Code,
                // as it stands after the insert. DeleteStoreAccDocumentAsync later clears this
                // link by the same code.
                sqlCommand = $@" 
                        UPDATE RizFactor 
                           SET Code_Hs_SanadAn = {hsdocumend.Code}
                         WHERE Code IN ({factorArticleCodeList.Join(",")})
                    ";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                // The caller gets the document code as a string in ReturnValue.
                returnValue.ReturnValue = hsdocumend.Code.ToString();
            }
            transaction.Complete();
            return returnValue;
        }

        /// <summary>
        /// Removes a store accounting document and clears every RizFactor link to it, in one
        /// transaction. This is the reverse of InsertStoreAccDocumentAsync.
        /// </summary>
        public async Task<ResultModel> DeleteStoreAccDocumentAsync(long accDocumentCode)
        {
            ResultModel returnValue = new();
            var deleteList = new List<string>();
            deleteList.Add(accDocumentCode.ToString());

            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService,
                _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            using TransactionScope transaction = new(
                TransactionScopeOption.Required,
                TimeSpan.FromHours(1),
                TransactionScopeAsyncFlowOption.Enabled);
            await using (var connection = GetConnection())
            {
                await connection.OpenAsync();
                // Deletes only this one code, in the current financial year, under the "Anbar"
                // system name used when it was inserted.
                returnValue = await accountingServices.DeleteDocumentServicesAsync(connection, deleteList, LoginInfo.CurrentYear,
                    false, false, "", "Anbar", false, false);
                // On failure, a translated error is added to the messages already returned. The
                // method then leaves without Complete, so nothing is committed.
                if (returnValue.Result.Not())
                {
                    returnValue.ErrorMessage.Add(_translate.ErrorDeleteAccountingDocument);
                    return returnValue;
                }
                // Clears the link on all factor rows that point to this document, not only the
                // ones selected when it was created.
                string sqlCommand = @" UPDATE RizFactor SET Code_Hs_SanadAn = NULL WHERE Code_Hs_SanadAn = @AccCode";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccCode = accDocumentCode });
            }
            transaction.Complete();

            return returnValue;
        }
        #endregion

        #region reserve
        /// <summary>
        /// Inserts a reserve with all its detail rows in one statement and returns the scalar the
        /// SQL produces as the reserve code.
        /// </summary>
        public async Task<ResultModel> InsertReserveListAsync(ReserveParamModel model)
        {
            ResultModel result = new();
            var sqlParam = TeamTools.GetDictionary(model);
            // Detail keys are suffixed with their index, for example ProductId0 and Amount0 for
            // the first row. The detail count is passed to InsertReserveListSql.
            for (var i = 0; i < model.Details.Count; i++)
            {
                sqlParam.Add("ProductId" + i, model.Details[i].ProductId);
                sqlParam.Add("ProductCode" + i, model.Details[i].ProductCode);
                sqlParam.Add("ProductPropertyCode" + i, model.Details[i].ProductPropertyCode);
                sqlParam.Add("UnitCode" + i, model.Details[i].UnitCode);
                sqlParam.Add("Price" + i, model.Details[i].Price);
                sqlParam.Add("Amount" + i, model.Details[i].Amount);
                sqlParam.Add("Tax" + i, model.Details[i].Tax);
                sqlParam.Add("Toll" + i, model.Details[i].Toll);
                sqlParam.Add("Discount" + i, model.Details[i].Discount);
                sqlParam.Add("NetPrice" + i, model.Details[i].NetPrice);
                sqlParam.Add("SerialNumber" + i, model.Details[i].SerialNumber);
                sqlParam.Add("SumPrice" + i, model.Details[i].SumPrice);
            }
            sqlParam.Add("UserCode", LoginInfo.UserCode);
            // The current user and the current local time are bound for the insert.
            sqlParam.Add("DateLocal", DateTime.Now.GetSystemDate());
            string sqlCommand = _saleQuery.InsertReserveListSql(model.Details.Count);
            var reserveCode = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand, sqlParam)).ToString();
            result.ReturnValue = reserveCode;
            return result;
        }
        #endregion


        #region sal document
        /// <summary>
        /// Looks up the most recent price for a product, unit and part, narrowed by property values
        /// and optionally by customer.
        /// </summary>
        public async Task<LastPriceDetailModel> GetLastPriceAsync(long productCode, long unitCode, long partCode, int stateInOut, List<CodeNameModel> propertyList, long? customerCode)
        {
            Dictionary<string, object> parametersSql = new();
            // Each property becomes a key made of "Property0" followed by its code, so code 7
            // gives "Property07", bound to the property's Name.
            foreach (var item in propertyList)
            {
                parametersSql.Add("Property0" + item.Code.ToString(), item.Name);
            }
            parametersSql.Add("UnitCode", unitCode);
            parametersSql.Add("ProductCode", productCode);
            parametersSql.Add("PartCode", partCode);
            string sqlCommand = _saleQuery.GetLastPriceSql(partCode, stateInOut, propertyList, customerCode);
            var result = (await RepositoryServices.RunGetTempDataSetAsync<LastPriceDetailModel>(GetConnection(), sqlCommand, parametersSql)).FirstOrDefault();
            // With no matching row, an empty model is returned instead of null.
            if (result == null) return new LastPriceDetailModel();
            // Fi is rounded to the row's own DecimalCount. For example, 12.3456 with 2 decimals
            // gives 12.35.
            result.Fi = Math.Round(result.Fi, result.DecimalCount);
            // When Date is null, the null date concatenates as empty, so DateLocal is a space
            // followed by Time.
            result.DateLocal = result.Date?.GetSystemDate() + " " + result.Time;
            return result;
        }
        /// <summary>
        /// Converts sale article view models into document DTOs. When isBase is set, each source
        /// article becomes the base of a new one.
        /// </summary>
        public List<SaleDocumentArtiklDto> MappingFactorArticleList(List<SaleArticleViewModel> artikles, bool isBase)
        {
            List<SaleDocumentArtiklDto> output = new List<SaleDocumentArtiklDto>();
            foreach (SaleArticleViewModel item in artikles)
            {
                output.Add(new SaleDocumentArtiklDto()
                {
                    Code = item.Code.ToLong(),
                    Product = { Id = item.ProductId.Contains("-") ? item.ProductId.Split('-')[0] : item.ProductId },
                    Unit = { Code = item.UnitCode.ToLong() },
                    CodePartProperty = item.ProductId.Contains("-") ? item.ProductId.Split('-')[1].ToLong() : -1,
                    Takhfif = item.Discount.ToDecimal(),
                    SumPrice = item.SumPrice.ToDecimal(),
                    Tax = item.Tax.ToDecimal(),
                    Toll = item.Toll.ToDecimal(),
                    Qty = item.Amount.ToDecimal(),
                    QtyInMainUnit = item.AmountInMainUnit.ToDecimal(),
                    Currency = { Code = item.CurrencyCode },
                    CurrenctRate = item.CurrencyRate,
                    ProductSerialNumber = item.ProductSerialNumber,
                    Summery = item.Summery,
                    TrackingCode = item.TrackingCode,
                    TrackingDate = item.TrackingDate,
                    ExpireDate = item.ExpireDate,
                    CodeMabnaDetail = item.ArticleBaseCode.ToLong(),
                    StoreCode = item.StoreCode > 0 ? item.StoreCode : 0,
                });
                // The source code moves into CodeMabnaDetail and Code becomes -1. This replaces
                // the ArticleBaseCode value mapped above.
                if (isBase)
                {
                    output[output.Count - 1].CodeMabnaDetail = output[output.Count - 1].Code;
                    output[output.Count - 1].Code = -1;
                }
            }
            return output;
        }

        /// <summary>
        /// Builds a group's full id by joining the ids of its grandparent, parent and the group
        /// itself, in that order. Missing levels add an empty string. For example, "01", "02" and
        /// "03" give "010203".
        /// </summary>
        public async Task<string> GetProductGroupIdAsync(long code)
        {
            // The long code is inlined into the WHERE clause as a number.
            string sqlCommand = $@"
                SELECT ISNULL(T3.Id,'') + ISNULL(T2.Id,'') + ISNULL(T1.Id,'') 
                  FROM Kala_Grp T1 
                  LEFT JOIN Kala_Grp T2 ON T2.Code = T1.ParentCode
                  LEFT JOIN Kala_Grp T3 ON T3.Code = T2.ParentCode
                 WHERE T1.Code = {code}
            ";
            var result = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand)).ToString();
            return result;
        }
        /// <summary>
        /// Maps a cash transaction type to the matching payment type. Any type other than cash,
        /// cheque, POS or online returns 0.
        /// </summary>
        public long GetPaymentType(long trs_Type)
        {
            long paymentType = 0;
            if (trs_Type == (int)CashType.Cash)
                paymentType = (int)PaymentType.Cash;
            else if (trs_Type == (int)CashType.Cheque)
                paymentType = (int)PaymentType.Cheque;
            else if (trs_Type == (int)CashType.POS)
                paymentType = (int)PaymentType.POS;
            else if (trs_Type == (int)CashType.Online)
                paymentType = (int)PaymentType.Online;
            return paymentType;
        }

        /// <summary>
        /// Splits a total into partCount instalments spaced partDuration days or months apart,
        /// starting at firstPartDate.
        /// </summary>
        public List<PaymentPartDetailModel> GetPaymentPartDetail(string firstPartDate, int partCount, int partDuration,
            PaymentPartDurationType durationType, decimal totalAmount, int? roundAmount, PaymentPartRemainType remainType)
        {
            List<PaymentPartDetailModel> output = new();
            DateTime? time = firstPartDate.GetSystemDate();
            // The base amount is floored, and whatever is left over goes to one instalment. For
            // example, 1000 over 3 parts gives 333 each, with 1 left over.
            decimal partAmount = Math.Floor(totalAmount / partCount);
            // Zeroes the last roundAmount digits of the base amount. For example, 33333 with
            // roundAmount 2 gives 33300.
            if (roundAmount > 0)
            {
                var length = partAmount.ToString().Length;
                partAmount = (partAmount.ToString().Left(length - roundAmount.ToInt()).PadRight(length, '0')).ToLong(0);
            }
            // The remainder is taken after rounding. For example, 100000 over 3 parts rounded by 2
            // leaves 100000 - 3 × 33300 = 100.
            decimal remainAmount = totalAmount - (partAmount * partCount);
            for (int i = 0; i < partCount; i++)
            {
                // The first instalment keeps the given date. Each later one adds partDuration to
                // the previous date, so monthly parts from the 10th land on the 10th of the
                // following months.
                if (i > 0)
                {
                    if (durationType == PaymentPartDurationType.Day)
                        time = time?.AddDays(partDuration);
                    else
                        time = time?.AddMonths(partDuration);
                    firstPartDate = time?.GetSystemDate();

                }
                decimal amount = partAmount;
                // With First, the remainder goes to the first instalment, giving 33400, 33300,
                // 33300 in the example above. With Last, it goes to the final one. With any other
                // value, no instalment gets the remainder.
                if ((remainType == PaymentPartRemainType.Last && i == (partCount - 1))
                    || (remainType == PaymentPartRemainType.First && i == 0))
                    amount = partAmount + remainAmount;
                output.Add(new PaymentPartDetailModel() { TrackingDate = time, TrackingDateLocal = firstPartDate, Amount = amount });
            }
            return output;
        }
        /// <summary>
        /// Returns true only if the "AlarmPriceListChange" key in "Public" equals "1" and the user
        /// passes the role check for the price list form.
        /// </summary>
        public async Task<bool> GetAlarmPriceListChangeAccessAsync()
        {
            GeneralServices generalServices = new GeneralServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            string allowAlarmPriceListChange = await generalServices.GetKeyValueAsync("AlarmPriceListChange", "Public");
            if (allowAlarmPriceListChange == "1")
            {
                bool formAccess = (await _mediator.Send(new CheckRoleFormLimitQuery() { FormId = "N_Web_Sl_ListGheymat" })).Data;
                return formAccess;
            }
            return false;
        }
        /// <summary>
        /// Reads the tax error rows for one factor serial, mapping the lower-case error columns
        /// onto the model's property names.
        /// </summary>
        public async Task<List<TaxPayersErrorModel>> GetTaxPayersError(long factorSerial)
        {
            string sqlCommand = $@"SELECT Code
      ,FactorSerial
      ,ErrorMessage = errormessage
      ,ErrorCode = errorcode FROM TaxError WHERE FactorSerial = {factorSerial}";
            var result = await RepositoryServices.RunGetTempDataSetAsync<TaxPayersErrorModel>(GetConnection(), sqlCommand);
            return result;
        }
        #endregion
    }
}
