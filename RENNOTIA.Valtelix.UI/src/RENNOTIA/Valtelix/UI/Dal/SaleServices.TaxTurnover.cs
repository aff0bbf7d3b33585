/*
 * Sale-side data operations: saving tax rates, listing product turnover, creating and removing the
 * store accounting document for turnover rows, reserves, last prices, article mapping, group ids,
 * payment types, installment splitting, the price-list alarm and tax error rows. Most methods
 * build SQL through _saleQuery or _generalQuery, pass named parameters to RepositoryServices on a
 * fresh GetConnection(), and post-process the rows with the login's year, branch, user and
 * currency decimals. InsertStoreAccDocumentAsync writes the document code into
 * RizFactor.Code_Hs_SanadAn, and DeleteStoreAccDocumentAsync clears it again. Both run the
 * accounting calls and that update on one connection inside one TransactionScope.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Features.General.Role.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Models.Plugin;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.Utils.Auth;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using Utils;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        /// <summary>
        /// Validates the view model, then writes the tax header, all of its detail rows and a log
        /// entry in a single transactional command.
        /// </summary>
        public async Task<ResultModel> UpdateTaxAsync(TaxViewModel tax)
        {
            // On failed validation the validator's own ResultModel is returned unchanged and
            // nothing is written.
            var returnValue = ValidationTax(tax);
            if (!returnValue.Result)
                return returnValue;

            // Header values are named parameters. Each detail row gets its own set suffixed with
            // its list index, e.g. TaxValue0, TollValue0 … TaxValue2 for three rows, matching the
            // count passed to GetUpdateTaxListSql.
            var sqlParam = TeamTools.GetDictionary(new { tax.Tax.Code, tax.Tax.Name, tax.Tax.Description });
            for (var i = 0; i < tax.TaxDetailList.Count; i++)
            {
                sqlParam.Add("TaxValue" + i, tax.TaxDetailList[i].TaxValue);
                sqlParam.Add("TollValue" + i, tax.TaxDetailList[i].TollValue);
                sqlParam.Add("Description" + i, tax.TaxDetailList[i].Description);
                // FromDateLocal is converted with GetSystemDate before it is bound as FromDate.
                sqlParam.Add("FromDate" + i, tax.TaxDetailList[i].FromDateLocal.GetSystemDate());
            }

            // The log statement references @Code from the same parameter dictionary, so it must be
            // appended to the update SQL and executed in the same call.
            var sqlLog = _generalQuery.InsertLogSql("Sl_tax", "Code", null, "Edit", _translate.EditValueAdded, "@Code", sqlParam);
            var sqlCommand = _saleQuery.GetUpdateTaxListSql(tax.TaxFactorCodeList, tax.TaxDetailList.Count) + sqlLog;
            await RepositoryServices.RunExecuteCommandWithTranAsync(GetConnection(), sqlCommand, sqlParam);

            // The success message is added to the validator's result, so any messages it produced
            // are kept alongside it.
            returnValue.FinalMessage.Add(_translate.EditValueAddedWasSuccessful);
            return returnValue;
        }

        /// <summary>
        /// Returns turnover rows for the given date range and filters, either as a paged list or,
        /// when actionFooter is set, as the result of the footer query built around it.
        /// </summary>
        public async Task<List<ProductTurnoverModel>> GetProductTurnoverListAsync(string fromDate, string toDate, long productGroupCode, long? documentTypeCode, bool? haveDocument, long? accDocumnetCode, string filter, string sort, int pageNo, string actionFooter = null)
        {
            // The optional codes shape the SQL text here and are also bound as parameters below.
            var sqlCommand = _saleQuery.GetProductTurnoverListSql(fromDate, toDate, productGroupCode, haveDocument, accDocumnetCode, documentTypeCode);
            var sqlParam = new { accDocumnetCode, productGroupCode, documentTypeCode };
            var result = new List<ProductTurnoverModel>();

            // In footer mode the filter is folded into the SQL by GetActionFooterSql, and no
            // paging or sort arguments are passed.
            if (actionFooter.IsNotEmpty())
            {
                sqlCommand = _generalQuery.GetActionFooterSql(actionFooter, sqlCommand, filter);
                result = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverModel>(GetConnection(), sqlCommand, sqlParam);
            }
            else
                result = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverModel>(GetConnection(), sqlCommand, pageNo, sort: sort, filter: filter, sqlParam: sqlParam);

            // Each row gets the base currency's decimal count from the login, whatever currency it
            // has, plus a local form of its factor date; a null FactorDate gives a null
            // FactorDateLocal.
            var baseDecimalCount = ((LoginInfoModel)LoginInfo).BaseCurrencyDecimalCount;
            foreach (var item in result)
            {
                item.FactorDateLocal = item.FactorDate?.GetSystemDate();
                item.CurrencyDecimalCount = baseDecimalCount;
            }

            return result;
        }

        /// <summary>
        /// Builds one accounting document in the "Anbar" system from the selected turnover
        /// articles, saves it and stamps its code on those RizFactor rows. The result is a
        /// ResultModel whose ReturnValue is the new document code.
        /// </summary>
        public async Task<ResultModel> InsertStoreAccDocumentAsync(List<long> factorArticleCodeList, string documentDate, string summery)
        {
            var returnValue = new ResultModel();
            // An empty selection or an empty date stops the method before any query runs, with
            // Result false and a translated error.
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

            // The header takes the login's current year, user name and branch. A branch code that
            // is missing, non-numeric or not positive becomes -1.
            var hsdocumend = new HsDocument();
            hsdocumend.SalMali = ((LoginInfoModel)LoginInfo).CurrentYear;
            hsdocumend.SystemSanad = "Anbar";
            hsdocumend.SaderKonandeh = ((LoginInfoModel)LoginInfo).UserName;
            hsdocumend.CodeSanadType = 1;
            hsdocumend.Doc_DateM = documentDate.GetSystemDate().Value;
            hsdocumend.Summery = summery + " " + _translate.IssuedFromStoreSystem;
            hsdocumend.CodeOwnerShobeh = ((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1) <= 0 ? -1 : ((LoginInfoModel)LoginInfo).BranchCode.ToLong(-1);

            // Reuses the turnover query with empty dates and no other filters, then restricts it
            // to the selected ArticleCode values listed inline.
            var sqlCommand =
            $@"
                SELECT * FROM ({_saleQuery.GetProductTurnoverListSql("", "", null, false, null, null)})T 
                 WHERE ArticleCode IN ({factorArticleCodeList.Join(",")})
            ";
            var detailDataset = await RepositoryServices.RunGetTempDataSetAsync<ProductTurnoverAccountModel>(GetConnection(), sqlCommand);

            var hsArticleList = new List<HsArtikle>();
            // Each turnover row yields a pair of articles with the same amount: hsArticle carries
            // it as Badahkar and hsArticleInverse as Bastankar. Both start with the same summary
            // and the same four Tafsils entries.
            foreach (var item in detailDataset)
            {
                var hsArticle = new HsArtikle();
                hsArticle.Summery = string.Format(_translate.Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice, item.DocumentTypeName, item.FactorSerial, item.ProductName);
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.StockTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.ShoppingCenterTafsilCode.ToLong() });
                hsArticle.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode2.ToLong() });

                var hsArticleInverse = new HsArtikle();
                hsArticleInverse.Summery = string.Format(_translate.Format_DocumentType_Serial_ProductName_ForCalculatingCostPrice, item.DocumentTypeName, item.FactorSerial, item.ProductName);
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.StockTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.ShoppingCenterTafsilCode.ToLong() });
                hsArticleInverse.Tafsils.Add(new HsTafsil() { Code = item.CustomerTafsilCode2.ToLong() });

                // The parent document type picks the Moain and Tafsil codes and whether PriceIn or
                // PriceOut is used. A parent code matching none of the cases adds no articles for
                // that row.
                switch (item.DocumentTypeParentCode)
                {
                    case 1: //بعنوان فاکتور فروش داخلی
                    case 7: //به عنوان فاکتور فروش کارتنی
                    case 18: // به عنوان حواله کالا
                    case 19: // به عنوان برگشت از فرسود
                    case 25: // به عنوان صورتحساب ارزش افزوده 
                    case 28: //به عنوان صورت مطالبات مشتری
                        // For this group, hsArticle posts PriceOut as Badahkar to the final-price
                        // Moain and Tafsil, and the inverse posts it as Bastankar to the stock
                        // Moain.
                        hsArticle.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticle.Tafsil.Code =item.FinalPriceTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        var sqlCount =
                        @" 
                            SELECT COUNT(*) 
                              FROM [dbo].[VTblTafziliShenaverLInGrpMoian] 
                             WHERE CodeMoain = @StockMoainCode
                               AND Code = @StockTafsilCode
                               AND LEFT(CodeShenavar,3) = 992 
                        ";
                        // The stock Tafsil is put on the inverse article only when the view has a
                        // row matching this Moain, this Tafsil and the CodeShenavar prefix. A
                        // count of zero, or a result that does not convert (read as -1), leaves
                        // the Tafsil unset.
                        var count = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCount, new { item.StockTafsilCode, item.StockMoainCode })).ToLong(-1);
                        if (count > 0)
                        {
                            hsArticleInverse.Tafsil.Code = item.StockTafsilCode.ToLong();
                        }
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    case 4: //به عنوان رسید کالا
                        // Codes 4 and 15 post the same way: stock Moain as Badahkar with PriceIn,
                        // against the in/out Moain and Tafsil as Bastankar.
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
                    case 6: //به عنوان برگشت از مشتری
                        // Code 6 posts PriceOut as Badahkar to the customer Moain and as Bastankar
                        // to the stock Moain, with no Tafsil set on either side.
                        hsArticle.Moain.Code = item.CustomerMoainCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    case 10: // به عنوان فاکتور خرید
                    case 26:
                    case 29: //به عنوان صورت مطالبات تامینکنده
                        // Codes 10, 26 and 29 post PriceIn as Badahkar to stock and as Bastankar
                        // to the final-price Moain and Tafsil, the reverse of the first group.
                        hsArticle.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticle.Badahkar =item.PriceIn;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticleInverse.Tafsil.Code = item.FinalPriceTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceIn;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    case 13: // به عنوان برگشت از خرید
                    case 27: //به عنوان صورت مطالبات تامینکنده
                        // Codes 13 and 27 post PriceOut as Badahkar to the final-price Moain and
                        // Tafsil and as Bastankar to the stock Moain.
                        hsArticle.Moain.Code = item.FinalPriceMoainCode.ToLong();
                        hsArticle.Tafsil.Code =item.FinalPriceTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    case 14: // به عنوان مرجوعی یا برگشت به تامینکننده
                        // Code 14 posts PriceOut as Badahkar to the in/out Moain and Tafsil and as
                        // Bastankar to the stock Moain.
                        hsArticle.Moain.Code = item.InOutMoainCode.ToLong();
                        hsArticle.Tafsil.Code =item.InOutTafsilCode.ToLong();
                        hsArticle.Badahkar = item.PriceOut;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceOut;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                    case 15:
                        hsArticle.Moain.Code = item.StockMoainCode.ToLong();
                        hsArticle.Badahkar =item.PriceIn;
                        hsArticle.Bastankar = 0;
                        hsArticleList.Add(hsArticle);

                        hsArticleInverse.Moain.Code = item.InOutMoainCode.ToLong();
                        hsArticleInverse.Tafsil.Code =item.InOutTafsilCode.ToLong();
                        hsArticleInverse.Badahkar = 0;
                        hsArticleInverse.Bastankar = item.PriceIn;
                        hsArticleList.Add(hsArticleInverse);
                        break;
                }
            }

            // The accounting service is built from this service's own dependencies, so it works
            // under the same login and context.
            var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService,_valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            // The scope allows up to one hour, and async flow is enabled so the ambient
            // transaction follows the awaits below. Returning before Complete rolls back
            // everything done on the connection.
            using (var transaction = new TransactionScope(TransactionScopeOption.Required, TimeSpan.FromHours(1), TransactionScopeAsyncFlowOption.Enabled))
            {
                await using (var connection = GetConnection())
                {
                    // The connection is opened inside the scope so it enlists in the transaction
                    // used by the level lookup, the insert and the RizFactor update.
                    await connection.OpenAsync();

                    //1 - get tafsil levels
                    await accountingServices.SetSanadDetailSTafsillevelAsync(hsArticleList, connection);

                    //2- insert document
                    hsdocumend.Artikle = hsArticleList;
                    // If the insert reports failure, its result is returned at once, and the scope
                    // is disposed without Complete.
                    returnValue = await accountingServices.InsertDocumentServisecAsync(connection, hsdocumend,"", false);
                    if (!returnValue.Result)
                        return returnValue;

                    //4 - Update Factor Code_Hs_SanadAn  
                    sqlCommand =     
                    $@" 
                        UPDATE RizFactor 
                           SET Code_Hs_SanadAn = {hsdocumend.Code}
                         WHERE Code IN ({factorArticleCodeList.Join(",")})
                    ";
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                    returnValue.ReturnValue = hsdocumend.Code.ToString();
                }

                transaction.Complete();
                return returnValue;
            }
        }

        /// <summary>
        /// Deletes one store accounting document in the current year through the accounting
        /// service, then unlinks every RizFactor row that pointed to it, all in one transaction.
        /// </summary>
        public async Task<ResultModel> DeleteStoreAccDocumentAsync(long accDocumentCode)
        {
            var returnValue = new ResultModel();
            var deleteList = new List<string>();
            // The delete service takes a list of codes as strings, so the single code is wrapped.
            deleteList.Add(accDocumentCode.ToString());

            var accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService,_valtelixService, _tokenHelper, _translate, _keysunService, _taxService);

            using (var transaction = new TransactionScope(TransactionScopeOption.Required, TimeSpan.FromHours(1), TransactionScopeAsyncFlowOption.Enabled))
            {
                await using (var connection = GetConnection())
                {
                    await connection.OpenAsync();
                    returnValue = await accountingServices.DeleteDocumentServicesAsync(connection, deleteList , ((LoginInfoModel)LoginInfo).CurrentYear, false, false, "", "Anbar");
                    // On failure a translated error is added to the service's messages and the
                    // method returns before Complete, so nothing is committed.
                    if (!returnValue.Result)
                    {
                        returnValue.ErrorMessage.Add(_translate.ErrorDeleteAccountingDocument);
                        return returnValue;
                    }
                    else
                    {
                        // Clears the link on every factor row carrying this document code, not
                        // only rows selected when the document was created.
                        var sqlCommand = " UPDATE RizFactor SET Code_Hs_SanadAn = NULL WHERE Code_Hs_SanadAn = @AccCode";
                        await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand, new { AccCode = accDocumentCode });
                    }
                }

                transaction.Complete();
                return returnValue;
            }
        }

        /// <summary>
        /// Inserts a reserve with its detail lines in one command and returns the scalar the
        /// command yields, as text, in ReturnValue.
        /// </summary>
        public async Task<ResultModel> InsertReserveListAsync(ReserveParamModel model)
        {
            var result = new ResultModel();
            // Model properties become parameters first. Each detail line then adds its own set
            // suffixed with its index, e.g. ProductId0 … SumPrice0, matching the count passed to
            // InsertReserveListSql.
            var sqlParam = TeamTools.GetDictionary(model);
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
            // The current user and the current local date are added after the model values. A
            // model property with the same name would make Add throw.
            sqlParam.Add("UserCode", ((LoginInfoModel)LoginInfo).UserCode);
            sqlParam.Add("DateLocal", DateTime.Now.GetSystemDate());

            var sqlCommand = _saleQuery.InsertReserveListSql(model.Details.Count);
            var reserveCode = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand, sqlParam)).ToString();
            result.ReturnValue = reserveCode;

            return result;
        }

        /// <summary>
        /// Looks up the latest price row for a product, unit and part, optionally narrowed by
        /// property values and customer. It returns an empty model when no row matches.
        /// </summary>
        public async Task<LastPriceDetailModel> GetLastPriceAsync(long productCode, long unitCode, long partCode, int stateInOut, List<CodeNameModel> propertyList, long? customerCode)
        {
            var parametersSql = new Dictionary<string, object>();
            // Each property value is bound as "Property0" followed by its code, e.g. code 12 gives
            // Property012. GetLastPriceSql receives the same list, so its parameter names must
            // follow this pattern. A repeated code makes Add throw.
            foreach (var item in propertyList)
                parametersSql.Add("Property0" + item.Code, item.Name);

            parametersSql.Add("UnitCode", unitCode);
            parametersSql.Add("ProductCode", productCode);
            parametersSql.Add("PartCode", partCode);

            var sqlCommand = _saleQuery.GetLastPriceSql(partCode, stateInOut, propertyList, customerCode);
            var result = (await RepositoryServices.RunGetTempDataSetAsync<LastPriceDetailModel>(GetConnection(), sqlCommand, parametersSql)).FirstOrDefault();
            if (result == null)
                return new LastPriceDetailModel();

            // Fi is rounded to the row's own DecimalCount. DateLocal joins the local date and the
            // Time column with a space; a null Date leaves only the space and the time.
            result.Fi = Math.Round(result.Fi, result.DecimalCount);
            result.DateLocal = result.Date?.GetSystemDate() + " " + result.Time;
            return result;
        }

        /// <summary>
        /// Converts UI sale article rows into document DTOs, parsing the text fields. When isBase
        /// is true, the source codes become base references for new rows.
        /// </summary>
        public List<SaleDocumentArtiklDto> MappingFactorArticleList(List<SaleArticleViewModel> artikles, bool isBase)
        {
            var factorArticleList = new List<SaleDocumentArtiklDto>();
            foreach (var artikle in artikles)
            {
                var newDoc = new SaleDocumentArtiklDto();
                newDoc.Code = artikle.Code.ToLong(-1);
                // A ProductId like "A12-5" splits into product id "A12" and CodePartProperty 5.
                // Without a dash the whole id is kept and CodePartProperty is -1. Only the first
                // two dash-separated parts are read.
                newDoc.Product.Id = artikle.ProductId.Contains("-") ? artikle.ProductId.Split('-')[0] : artikle.ProductId;
                newDoc.Unit.Code = artikle.UnitCode.ToLong(-1);
                newDoc.CodePartProperty = artikle.ProductId.Contains("-") ? artikle.ProductId.Split('-')[1].ToLong(-1) : -1;
                newDoc.Takhfif = artikle.Discount.ToDecimal();
                newDoc.SumPrice = artikle.SumPrice.ToDecimal();
                newDoc.Tax = artikle.Tax.ToDecimal();
                newDoc.Toll = artikle.Toll.ToDecimal();
                newDoc.Qty = artikle.Amount.ToDecimal();
                newDoc.QtyInMainUnit = artikle.AmountInMainUnit.ToDecimal();
                newDoc.Currency.Code = artikle.CurrencyCode;
                newDoc.CurrenctRate = artikle.CurrencyRate;
                newDoc.ProductSerialNumber = artikle.ProductSerialNumber;
                newDoc.Summery = artikle.Summery;
                newDoc.CurrenctRate = artikle.CurrencyRate;
                newDoc.TrackingCode = artikle.TrackingCode;
                newDoc.TrackingDate = artikle.TrackingDate;
                newDoc.ExpireDate = artikle.ExpireDate;
                newDoc.CodeMabnaDetail = artikle.ArticleBaseCode.ToLong(-1);
                // With isBase, the row's own code replaces ArticleBaseCode as CodeMabnaDetail, and
                // Code -1 marks the DTO as a new row.
                if (isBase)
                {
                    newDoc.CodeMabnaDetail = newDoc.Code;
                    newDoc.Code = -1;
                }
                factorArticleList.Add(newDoc);
            }
            return factorArticleList;
        }

        /// <summary>
        /// Builds the full group id by concatenating the Ids of the grandparent, parent and the
        /// group itself, in that order. A missing ancestor contributes an empty string through the
        /// LEFT JOIN and ISNULL.
        /// </summary>
        public async Task<string> GetProductGroupIdAsync(long code)
        {
            var sqlCommand = $@"
                SELECT ISNULL(T3.Id,'') + ISNULL(T2.Id,'') + ISNULL(T1.Id,'') 
                  FROM Kala_Grp T1 
                  LEFT JOIN Kala_Grp T2 ON T2.Code = T1.ParentCode
                  LEFT JOIN Kala_Grp T3 ON T3.Code = T2.ParentCode
                 WHERE T1.Code = {code}
            ";
            // An unknown code returns no row. The conversion then depends on what
            // RunGetSqlResultAsync returns for an empty result.
            var result = (await RepositoryServices.RunGetSqlResultAsync(GetConnection(), sqlCommand)).ToString();
            return result;
        }

        /// <summary>
        /// Maps a transaction type to a PaymentType code: 0 gives Postponed, 1 Cash, 2 Documents
        /// and 5 Alternate. Any other value returns 0.
        /// </summary>
        public long GetPaymentType(long trs_Type)
        {
            long paymentTypeCode = 0;
            if (trs_Type == 0)//بدهکار
                paymentTypeCode = (long)PaymentType.Postponed;
            else if (trs_Type == 1)//بستانکار
                paymentTypeCode = (long)PaymentType.Cash;
            else if (trs_Type == 2)//اسناد
                paymentTypeCode = (long)PaymentType.Documents;
            else if (trs_Type == 5)//فروشگاه
                paymentTypeCode = (long)PaymentType.Alternate;

            return paymentTypeCode;
        }

        /// <summary>
        /// Splits totalAmount into partCount installments spaced partDuration days or months apart.
        /// Each amount is floored and optionally rounded down, and the leftover goes to the first
        /// or last part.
        /// </summary>
        public List<PaymentPartDetailModel> GetPaymentPartDetail(string firstPartDate, int partCount, int partDuration,
            EnumManager.PaymentPartDurationType durationType, decimal totalAmount, int? roundAmount, EnumManager.PaymentPartRemainType remainType)
        {
            var result = new List<PaymentPartDetailModel>();
            DateTime? firstDate = firstPartDate.GetSystemDate();

            // partCount must be positive, because zero makes the decimal division throw. Example:
            // 1000 over 3 parts floors to 333.
            var amount = Math.Floor(totalAmount / partCount);
            // roundAmount zeroes that many trailing digits by keeping the leading len -
            // roundAmount characters and padding with '0'. With 333 and roundAmount 2 this gives
            // "3" padded to "300", so amount is 300. A null or non-positive roundAmount skips this
            // step.
            if (roundAmount > 0)
            {
                var len = amount.ToString().Length;
                amount = amount.ToString().Left(len - roundAmount.ToInt(-1)).PadRight(len, '0').ToLong(0);
            }
            // The remainder absorbs both the flooring and the rounding; in the example, 1000 -
            // 300*3 leaves 100.
            var remain = totalAmount - (amount * partCount);

            for (var i = 0; i < partCount; i++)
            {
                // The first part keeps the given date. Each later part moves on from the previous
                // part's date, so dates accumulate, e.g. monthly parts from the 10th fall on the
                // 10th of each following month. A null first date stays null.
                if (i > 0)
                {
                    firstDate = durationType == EnumManager.PaymentPartDurationType.Day ? firstDate?.AddDays(partDuration) : firstDate?.AddMonths(partDuration);
                    firstPartDate = firstDate?.GetSystemDate();
                }

                var partAmount = amount;
                // With remainType Last, the example gives 300, 300, 400. With First it gives 400,
                // 300, 300. Any other remainType adds the remainder to no part.
                if ((remainType == EnumManager.PaymentPartRemainType.Last && i == partCount - 1) ||
                    (remainType == EnumManager.PaymentPartRemainType.First && i == 0))
                    partAmount += remain;

                result.Add(new PaymentPartDetailModel()
                {
                    TrackingDate = firstDate,
                    TrackingDateLocal = firstPartDate,
                    Amount = partAmount
                });
            }
            return result;
        }

        /// <summary>
        /// Returns true only when the public "AlarmPriceListChange" key is "1" and the role check
        /// for the price-list form allows access.
        /// </summary>
        public async Task<bool> GetAlarmPriceListChangeAccessAsync()
        {
            var generalServices = new GeneralServices(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            var result = await generalServices.GetKeyValueAsync("AlarmPriceListChange", "Public");
            if (result == "1")
            {
                var formAccess = (await _mediator.Send(new CheckRoleFormLimitQuery() { FormId = "N_Web_Sl_ListGheymat" })).Data;
                return formAccess;
            }

            return false;
        }

        /// <summary>
        /// Returns the tax error rows stored for one factor serial. The lowercase columns are
        /// aliased so they bind to ErrorMessage and ErrorCode.
        /// </summary>
        public async Task<List<TaxPayersErrorModel>> GetTaxPayersError(long factorSerial)
        {
            var sqlCommand =    $@"SELECT Code
      ,FactorSerial
      ,ErrorMessage = errormessage
      ,ErrorCode = errorcode FROM TaxError WHERE FactorSerial = {factorSerial}";
            var result = await RepositoryServices.RunGetTempDataSetAsync<TaxPayersErrorModel>(GetConnection(), sqlCommand);
            return result;
        }
    }

}
