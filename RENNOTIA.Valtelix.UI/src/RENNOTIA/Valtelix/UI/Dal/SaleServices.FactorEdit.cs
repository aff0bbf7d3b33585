/*
 * Edits a saved sales or warehouse invoice and rebuilds its linked treasury and accounting
 * documents inside one caller-supplied connection. EditAnSanadServisecAsync first rejects the edit
 * on validation, price-decrease, definitive-status, referenced-quantity or closed-POS grounds, and
 * hands POS invoices to UpdatePosFactorAsync. Otherwise it removes, updates or creates the
 * treasury document and deletes the old accounting document. It then saves the invoice, or a new
 * correction invoice, through AnFactorSaveServicesAsync, and merges the treasury and invoice
 * articles into one accounting document. It ends by relinking the documents and checking stock for
 * the edited and removed lines. ToSqlTextLiteral builds the quoted product keys used in the
 * removed-lines query.
 */
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Resources;
using RENNOTIA.Valtelix.UI.Utils;
using System.Collections;
using System.Data;
using static RENNOTIA.Valtelix.UI.Utils.EnumManager;
using Microsoft.Data.SqlClient;
using Utils;
using Mapster;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        /// <summary>
        /// Returns a ResultModel whose Result is false on the first blocking error. On success,
        /// ReturnValue holds the invoice code, which for a correction is the code of the new
        /// correction invoice. deletedProducts is optional and is extended with the lines this
        /// method finds removed.
        /// </summary>
        public async Task<ResultModel> EditAnSanadServisecAsync(SqlConnection? connection, AnDocument Ansanad, List<TrsDocumentArtiklDto> TrsRizSanad, List<PaymentPartDetailModel>? paymentPartList, decimal RoundsanadValue, List<SaleArticleProduct>? deletedProducts = null)
        {
            // Used twice: for the default customer here, and later for the negative-stock setting.
            GeneralServices generalServices = new(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            // A missing or unparsable key yields -1, which no customer code matches, so the
            // description is then always cleared.
            long DefaultCustomer = (await generalServices.GetKeyValueAsync("DefaultCustomer", "Public", false, connection)).ToLong(-1);
            // A free-text customer description is kept only on invoices issued to the default
            // customer.
            if(DefaultCustomer != Ansanad.Customer.Code)
            {
                Ansanad.CustomerDesc = null;
            }
            await Ansanad.SanadType.SetChildAsync(_translate, connection);
            // Validation runs in Update mode before any data is read or changed, so a failed
            // validation leaves the database untouched.
            ResultModel returnValue = await ValidateFactorAsync(Ansanad, OperationMode.Update, connection);
            if (returnValue.Result.Not())
                return returnValue;

            //چک می کند که آیا کاربر دسترسی لازم برای کاهش قیمت فاکتور را دارد یا خیر
            string sqlCommand = $@"SELECT COUNT(*)
FROM Gn_RolLimits T1
INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
WHERE TypeCode = 4 
   AND ItemName = 'EditAndDecreaseInvoiceNetPriceAccess'
   AND FormName = 'GeneralAccess'
   AND T2.CodeUser = {LoginInfo.UserCode}";
            // The value is true when none of the user's roles has the
            // EditAndDecreaseInvoiceNetPriceAccess limit row. The net-price comparison below runs
            // only when at least one such row exists.
            bool editAccess = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1) <= 0;
            if (editAccess.Not())
            {
                // Net amount already stored for the invoice: line sum minus line discount plus tax
                // and toll, over all of its rows.
                sqlCommand = $"select sum(SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez) from RizFactor where factor_no = {Ansanad.Code} and salmali = {Ansanad.Salmali}";
                decimal factorSumNetPrice = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToDecimal();
                decimal sumNetPrice = 0;
                // The same net formula applied to the incoming lines; for example, stored 1000
                // against a new total of 950 is rejected, while an equal or higher total passes.
                foreach (var item in Ansanad.Details)
                {
                    sumNetPrice += item.SumPrice - item.Takhfif + item.Tax + item.Toll;
                }
                if (sumNetPrice < factorSumNetPrice)
                {
                    returnValue.ErrorMessage.Add(_translate.GetValue("امکان کاهش مبلغ کل فاکتور وجود ندارد"));
                    returnValue.Result = false;
                    return returnValue;
                }
            }

            long mainFactorCode = 0;
            // Reads the invoice header together with its type, giving the accounting link,
            // definitive flag, POS session, parent type, inventory effect and tax fields that
            // later steps rely on.
            sqlCommand = $@"
                SELECT CodeHsSanad 
                      ,Gatee
                      ,CodePosSystem
                      ,Ty.Name
                      ,Ty.CodeMoadel
                      ,Ty.StateMojodi
                      ,Fc.Code
                      ,Fc.IrTaxId
                      ,Fc.TaxId
                      ,CodeTaxType
                      ,CodeTaxTmpl
                  FROM Factor Fc WITH(NOLOCK) 
                 INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State 
                 WHERE Fc.Code = {Ansanad.Code} 
                   AND SalMali = {Ansanad.Salmali}
            ";
            List<object>? factorData = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);
            // Code is -1 when the query returns no row, so any value at or below zero means the
            // invoice does not exist in this fiscal year.
            long factorSerial = factorData.GetFieldValue("Code", 0).ToLong(-1);
            if (factorSerial <= 0)
            {
                returnValue.ErrorMessage.Add(_translate.IntendedFactorNotExist);
                returnValue.Result = false;
                return returnValue;
            }
            bool isCertain = factorData.GetFieldValue("Gatee", 0).ToBool(false);
            string DocumentTypeName = factorData.GetFieldValue("Name", 0).ToString();
            long PosSystemCode = factorData.GetFieldValue("CodePosSystem", 0).ToLong(-1);
            long accDocumentCode = factorData.GetFieldValue("CodeHsSanad", 0).ToLong(-1);
            long documentTypeParentCode = factorData.GetFieldValue("CodeMoadel", 0).ToLong(-1);
            bool isEffectInventory = factorData.GetFieldValue("StateMojodi", 0).ToBool(false);
            long inverseFactorSerial = -1;
            // A definitive invoice can only go through the correction path; a plain edit of it is
            // refused.
            if (isCertain && !Ansanad.IsCorrection)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_SerialNumber_IsDefinitive_EditDeleteImpossible, DocumentTypeName, Ansanad.Code));
                return returnValue;
            }
            // For parent type 14, the counter-invoice is the one whose rows point at this
            // invoice's rows through CodeRizMabna. Its rows are deleted here and rebuilt after the
            // save below. When no counter-invoice exists, the serial stays -1 and the delete
            // matches nothing.
            if (documentTypeParentCode == 14)
            {
                sqlCommand = $@" 
                    SELECT DISTINCT RzIn.Factor_No
                          ,Fc.Gatee
                          ,Ty.Name
                      FROM RizFactor RzIn WITH(NOLOCK) 
                     INNER JOIN RizFactor Rzout WITH(NOLOCK) ON Rzin.CodeRizMabna = Rzout.Code 
                     INNER JOIN Factor Fc ON Fc.Code = RzIn.Factor_No and Fc.SalMali = RzIn.SalMali
                     INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State
                     WHERE Rzout.SalMali = {Ansanad.Salmali}
                       AND Rzout.Factor_No = {Ansanad.Code}
                ";
                List<object>? inverseFactorData = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);
                bool isCertainInverseFactor = inverseFactorData.GetFieldValue("Gatee", 0).ToBool(false);
                string DocumentTypeNameInverseFactor = inverseFactorData.GetFieldValue("Name", 0).ToString();
                inverseFactorSerial = inverseFactorData.GetFieldValue("Factor_No", 0).ToLong(-1);
                // A definitive counter-invoice blocks the edit before anything is deleted.
                if (isCertainInverseFactor)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_SerialNumber_IsDefinitive_EditDeleteImpossible, DocumentTypeNameInverseFactor, inverseFactorSerial));
                    return returnValue;
                }
                sqlCommand = $@"
                    DELETE RizFactor 
                     WHERE SalMali = {Ansanad.Salmali} 
                       AND Factor_No = {inverseFactorSerial} 
                ";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
            }
            // Lists other invoices whose rows are based on this invoice's rows, such as later
            // documents issued against it.
            sqlCommand = $@"
                SELECT DISTINCT Factor_No 
                  FROM RizFactor 
                 WHERE CodeRizMabna IN (
                                        SELECT Code 
                                          FROM RizFactor 
                                         WHERE Factor_No = {Ansanad.Code} 
                                           AND SalMali = {Ansanad.Salmali}
                                       )
            ";
            List<long>? referencedFactor = await RepositoryServices.RunGetTempDataSetAsync<long>(connection, sqlCommand);
            // When such invoices exist, lines already consumed by them cannot shrink, and the
            // header is pinned to its stored values below.
            if (referencedFactor.Count > 0)
            {
                SaleDocumentModel factor = await GetFactorAsync(Ansanad.Code, Ansanad.Salmali, true, connection);
                // Only articles with some quantity taken onward are checked; Amount minus
                // RemainAmount is the consumed part.
                IEnumerable<SaleArticleViewModel> fetchedArticles = factor.Artikles.Where(x => x.Amount > x.RemainAmount);
                foreach (var item in fetchedArticles)
                {
                    // Incoming lines are matched by product id, with "-" and the part-property
                    // code appended when that code is positive. Product P10 with property 3 gives
                    // "P10-3".
                    var detail = Ansanad.Details.FirstOrDefault(x => x.Product.Id + (x.CodePartProperty > 0 ? "-" + x.CodePartProperty.ToString() : "") == item.ProductId);
                    // A missing line or a smaller quantity is an error. For example, Amount 10 and
                    // RemainAmount 4 means 6 are consumed, so a new quantity of 5 fails. Every
                    // such line is collected before returning.
                    if (detail == null || detail.Qty < item.Amount - item.RemainAmount)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("تعداد مانده کالای {0} کمتر از تعداد وارد شده است، امکان ویرایش وجود ندارد"), item.ProductName));
                    }
                }
                if (returnValue.ErrorMessage.Count > 0)
                {
                    returnValue.Result = false;
                    return returnValue;
                }
                // Date, time, customers, center and marketer are reset from the stored header, so
                // the edit cannot change them while the invoice is referenced.
                Ansanad.Date = factor.Header.FactorDate.Value;
                Ansanad.InsertTime = factor.Header.FactorTime;
                Ansanad.CodeAtf = factor.Header.CodeAtf;
                Ansanad.SlCenter.Code = factor.Header.ShoppingCenterCode.ToLong(-1);
                Ansanad.Customer.Code = factor.Header.CustomerCode;
                Ansanad.Customer2.Code = factor.Header.Customer2Code.ToLong(-1);
                Ansanad.Vaseteh.Code = factor.Header.MarketerCode.ToLong(-1);
            }

            // POS invoices leave by a separate path: a closed POS session refuses the edit, and an
            // open one delegates to UpdatePosFactorAsync and returns. Nothing below runs for them.
            if (PosSystemCode > 0)
            {
                sqlCommand = $@"
                    SELECT IsClosed
                      FROM Sl_PosSystemOpenClose
                     WHERE Code = {PosSystemCode}
                       AND SalMali = {Ansanad.Salmali}
                ";
                bool isClosed = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToBool(false);
                if (isClosed)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(string.Format(_translate.PosSystemClosedCantEdit, PosSystemCode));
                    return returnValue;
                }
                returnValue = await UpdatePosFactorAsync(connection, Ansanad, TrsRizSanad, RoundsanadValue);
                return returnValue;
            }

            // Reads the reference number of the current accounting document, reused when the new
            // accounting document is inserted.
            sqlCommand = $@"
                SELECT AtfCode 
                  FROM TblSanad WITH(NOLOCK) 
                 WHERE Code = {accDocumentCode} 
                   AND Salmali = {Ansanad.Salmali}
            ";
            long AtfCode = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);
            // Finds the treasury document settled with this invoice; -1 when there is none.
            sqlCommand = $@"
                SELECT Id_SanadTrs 
                  FROM Factor_TasvehTrs WITH(NOLOCK) 
                 WHERE Factor_No = {Ansanad.Code} 
                   AND Factor_Salmali = {Ansanad.Salmali}
            ";
            long CodeTrsSanad = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);
            sqlCommand = $"SELECT CodeAtfSanad FROM Trs_SanadS WHERE code = {CodeTrsSanad.NullIf()}";
            long CodeAtfSanad = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);
            // The treasury document is rebuilt from the incoming treasury rows under the existing
            // code and reference number, dated with the invoice date.
            TrsDocument TrsSanad = new()
            {
                Salmali = Ansanad.Salmali,
                Code = CodeTrsSanad,
                CodeAtfSanad = CodeAtfSanad,
                DocDate = Ansanad.Date,
                TrsDetail = TrsRizSanad
            };
            // Filled by the treasury services below and later extended with the invoice articles,
            // so it becomes one combined accounting document.
            HsDocument accDocument = new();
            // The invoice-to-treasury link is removed before the treasury document is changed, and
            // reinserted near the end when a treasury document remains.
            if (CodeTrsSanad > 0)
            {
                sqlCommand = $@"
                    DELETE Factor_TasvehTrs 
                     WHERE Factor_No = {Ansanad.Code}  
                       AND Factor_Salmali = {Ansanad.Salmali} 
                ";
                try
                {
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                }
                catch (Exception ex)
                {
                    returnValue.Result = false;
                    returnValue.ErrorDescription.Add(ex.Message);
                    returnValue.ErrorMessage.Add(_translate.ErrorPerformingOperation);
                    return returnValue;
                }
            }
            // When an accounting document exists, this command clears the invoice's link to it. It
            // is passed as an extra SQL argument to the treasury and accounting delete or update
            // calls below.
            if (accDocumentCode > 0)
                sqlCommand = $@"
                    UPDATE Factor 
                       SET CodeHsSanad = NULL 
                     WHERE SalMali = {Ansanad.Salmali} 
                       AND Code = {Ansanad.Code}
                ";

            AccountingServices accountingServices = new(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            TrsServices trsServices = new(_mediator, _httpContextAccessor, _talrozaService, _valtelixService, _tokenHelper, _translate, _keysunService, _taxService);
            string? registrationSystem = "Anbar";
            // Document types flagged as sale documents register under "Sale"; all others register
            // under "Anbar". The choice is passed to every treasury and accounting call.
            List<long> documentTypeBuySale = ConstManager.DocumentTypeParentList(_translate).Where(x => x.IsSaleDocument).Select(x => x.Code).ToList();
            if (documentTypeBuySale.Contains(Ansanad.SanadType.Code)) registrationSystem = "Sale";
            // The four branches cover the treasury cases. With new rows and no document, a
            // document is inserted and the old accounting document deleted. With rows and a
            // document, it is updated. With no rows and a document, it is deleted. With neither
            // but an accounting document, only that document is deleted.
            if (TrsRizSanad.Count > 0 && CodeTrsSanad <= 0)
            {
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(connection, TrsSanad);
                if (returnValue.Result.Not()) return returnValue;
                returnValue = await trsServices.InsertTrsSanadServices2Async(connection, TrsSanad, accDocument, registrationSystem);
                if (returnValue.Result.Not()) return returnValue;
                if (accDocumentCode > 0)
                {
                    returnValue = await accountingServices.DeleteDocumentServicesAsync(connection, new List<string>() { accDocumentCode.ToString() },
                        Ansanad.Salmali, false, true, sqlCommand, registrationSystem, false, false);
                    if (returnValue.Result.Not()) return returnValue;
                }
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
            }
            else if (TrsRizSanad.Count > 0 && CodeTrsSanad > 0)
            {
                returnValue = await trsServices.UpdateTrsDocumentServiceAsync(connection, TrsSanad, accDocument, registrationSystem, sqlCommand);
                if (returnValue.Result.Not()) return returnValue;
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_EditSuccessfully, TrsSanad.CodeAtfSanad));
            }
            else if (TrsRizSanad.Count <= 0 && CodeTrsSanad > 0)
            {
                returnValue = await trsServices.DeleteTrsDocumentServiceAsync(connection, new List<long>() { CodeTrsSanad },
                    true, registrationSystem, null, false, sqlCommand);
                if (returnValue.Result.Not()) return returnValue;
            }
            else if (TrsRizSanad.Count <= 0 && CodeTrsSanad <= 0 && accDocumentCode > 0)
            {
                returnValue = await accountingServices.DeleteDocumentServicesAsync(connection, new List<string>() { accDocumentCode.ToString() },
                    Ansanad.Salmali, false, true, sqlCommand, registrationSystem, false, false);
                if (returnValue.Result.Not()) return returnValue;
            }
            // Loads customer, center, marketer and store details so their tafsil info is available
            // for the accounting articles.
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            await Ansanad.Customer2.SetChildAsync(connection);
            await Ansanad.Vaseteh.SetChildAsync(connection);
            await Ansanad.Anbar.SetChildAsync(connection);
            await Ansanad.AnbarMoghabel.SetChildAsync(connection);
            // Each article already in the accounting document, at this point the treasury-side
            // articles, is tagged with the invoice's tafsils and the treasury row table.
            foreach (HsArtikle item in accDocument.Artikle)
            {
                item.Tafsils.Add(Ansanad.Customer.TafsilInfo);
                item.Tafsils.Add(Ansanad.Customer2.TafsilInfo);
                item.Tafsils.Add(Ansanad.Anbar.Tafsil);
                item.Tafsils.Add(Ansanad.SlCenter.Tafsil);
                item.Tafsils.Add(Ansanad.Vaseteh.TafsilInfo);
                item.ReferenceTbl = "Trs_Rizsanad";
            }
            await accountingServices.SetSanadDetailSTafsillevelAsync(accDocument.Artikle, connection);
            // Finds stored non-service lines whose product key and part property are both absent
            // from the incoming lines, so they count as removed. Each incoming key is the product
            // id before any "-" joined with its serial: "P10-3" with serial "S1" becomes N'P10S1',
            // with property 3. An id without "-" contributes property 0.
            sqlCommand = $@"   SELECT ProductCode = Code_Kala 
         ,ProductName = Ka.Name
         ,ProductId = Ka.Shenaseh
         ,ProductSerialNumber = Rz.SerialNo
         ,PropertyCode = CodePartProperty
         ,StoreCode = Rz.Code_Anbar
     FROM RizFactor Rz
    INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
    WHERE SalMali = {Ansanad.Salmali} 
      AND Factor_No = {Ansanad.Code}
      AND Ka.Shenaseh + ISNULL(Rz.SerialNo,'') 
      NOT IN (
      {Ansanad.Details.Select(x => ToSqlTextLiteral(x.Product.Id?.Split("-", StringSplitOptions.None)[0] + x.ProductSerialNumber)).Join(",")}
      )
      AND ISNULL(CodePartProperty,-1) NOT IN ({Ansanad.Details.Select(x => x.Product.Id.Contains("-") ? x.Product.Id.Split("-", StringSplitOptions.None)[1].ToLong(-1) : 0L).Join(",")})
      AND Ka.IsServices = 0";
            List<SaleArticleProduct> deletedProduct = await RepositoryServices.RunGetTempDataSetAsync<SaleArticleProduct>(connection, sqlCommand);


            // Removed lines found here are appended to any the caller passed in.
            if (deletedProducts == null)
                deletedProducts = new List<SaleArticleProduct>();
            deletedProducts.AddRange(deletedProduct);
            // Filled by AnFactorSaveServicesAsync with the invoice's accounting articles, which
            // are merged into the accounting document afterwards.
            List<HsArtikle> factorAccArticle = new();
            // Correction path: the edited data is saved as a new invoice of the first type with
            // parent code 25. It gets the current date, Code -1, a fresh number and definitive
            // status. The original invoice is voided after the save.
            if (Ansanad.IsCorrection)
            {
                sqlCommand = $@"SELECT TOP 1 Code,Name FROM FactorTypes WHERE CodeMoadel = 25";
                List<object>? correctionTypeData = await RepositoryServices.RunGetTempDataSetAsync(BaseService.GetConnection(connection), sqlCommand);
                var correctionType = correctionTypeData.GetFieldValue("Code", 0);
                AnDocument correctionDocument = new();
                correctionDocument = Ansanad.MappingModel<AnDocument>();
                correctionDocument.SanadType.Code = correctionType.ToLong(-1);
                correctionDocument.Date = DateTime.Now;
                correctionDocument.InsertTime = correctionDocument.Date.GetFullTime();
                correctionDocument.Code = -1;
                correctionDocument.Id = await GetMaxInvoiceNumberAsync(Ansanad.SanadType.Code, connection);
                correctionDocument.Summery = String.Format(_translate.GetValue("سند اتوماتیک بابت اصلاح صورت حساب مالیاتی شماره {0}"), Ansanad.Id);
                correctionDocument.IsCertain = true;
                await correctionDocument.SanadType.SetChildAsync(_translate, connection);
                List<SaleArticleViewModel> mainArticleList = await GetArticleListAsync(Ansanad.Code, Ansanad.Salmali, connection);
                ResultModel CorrectionReturnValue = await AnFactorSaveServicesAsync(connection, correctionDocument,
                    null, 0, factorAccArticle, false, SanadType: Ansanad.SanadType);
                if (CorrectionReturnValue.Result.Not())
                    return CorrectionReturnValue;
                // Marks the new correction invoice definitive and copies the original's TaxId and
                // tax type and template onto it.
                sqlCommand = $@"UPDATE Factor 
   SET Gatee = 1
      ,IrTaxId = '{factorData.GetFieldValue("TaxId", 0)}'
      ,CodeTaxType = {factorData.GetFieldValue("CodeTaxType", 0).ToLong(-1).NullIf()}
      ,CodeTaxTmpl = {factorData.GetFieldValue("CodeTaxTmpl", 0).ToLong(-1).NullIf()}
 WHERE SalMali = {LoginInfo.CurrentYear} 
   AND Code = {correctionDocument.Code}";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                returnValue.FinalMessage.Add(String.Format(_translate.GetValue("سند اصلاحی به شماره {0} ثبت شد"), correctionDocument.Id));
                // From here on, Ansanad refers to the correction invoice; the original code is
                // kept in mainFactorCode for voiding.
                mainFactorCode = Ansanad.Code;
                Ansanad.Code = correctionDocument.Code;
                Ansanad.Id = correctionDocument.Id;
            }
            else
            {
                // Normal path: the edited invoice is saved over its existing code with its
                // rounding value and payment parts.
                returnValue = await AnFactorSaveServicesAsync(connection, Ansanad, null, RoundsanadValue, factorAccArticle, true, paymentPartList);
                if (returnValue.Result.Not())
                    return returnValue;
                returnValue.FinalMessage.Add(string.Format(_translate.Format_Factor_WithNumber_EditSuccessfully, Ansanad.SanadType.Name, Ansanad.Id));
                // For parent type 14, the counter-invoice is rebuilt under its old serial. It
                // takes the type named by the AnbarSanadMoadelEnteghalAnbar key and a time 10
                // seconds later. The counter store becomes its main store, the counter store is
                // cleared, and its lines come from the just-saved lines.
                if (Ansanad.SanadType.ParentCode == 14)
                {
                    AnDocument anDocumentInverse = new();
                    long documentTypeInverseCode = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT C = dbo.Fn_Gn_GetKeyValue(N'AnbarSanadMoadelEnteghalAnbar',N'Public')")).ToLong(-1);
                    anDocumentInverse = Ansanad.MappingModel<AnDocument>();
                    anDocumentInverse.Code = inverseFactorSerial;
                    anDocumentInverse.SanadType.Code = documentTypeInverseCode;
                    await anDocumentInverse.SanadType.SetChildAsync(_translate, connection);
                    anDocumentInverse.Date = anDocumentInverse.Date.AddSeconds(10);
                    anDocumentInverse.InsertTime = anDocumentInverse.Date.GetFullTime();
                    anDocumentInverse.Anbar.Code = anDocumentInverse.AnbarMoghabel.Code;
                    await anDocumentInverse.Anbar.SetChildAsync(connection);
                    anDocumentInverse.AnbarMoghabel.Code = -1;

                    List<SaleArticleViewModel> mainArticleList = await GetArticleListAsync(Ansanad.Code, Ansanad.Salmali, connection);
                    anDocumentInverse.Details = MappingFactorArticleList(mainArticleList, true);
                    // Line store codes are zeroed so each line falls back to the document store.
                    foreach (SaleDocumentArtiklDto detail in anDocumentInverse.Details)
                        detail.StoreCode = 0;
                    ResultModel anInverseReturnValue = await AnFactorSaveServicesAsync(connection, anDocumentInverse, null, RoundsanadValue, factorAccArticle, true);
                    if (anInverseReturnValue.Result.Not()) return anInverseReturnValue;
                    returnValue.FinalMessage.Add(string.Format(_translate.Format_Factor_WithNumber_EditSuccessfully, anDocumentInverse.SanadType.Name, anDocumentInverse.Id));
                }
            }

            // Each invoice accounting article gets the tafsil of every treasury row's cash box and
            // bank that has positive codes, and is tagged with the invoice row table.
            factorAccArticle.ForEach((HsArtikle item) =>
            {
                TrsSanad.TrsDetail.ForEach(trsItem =>
                {
                    if (trsItem.CashInfo.Code > 0 && trsItem.CashInfo.Tafsil.Code > 0)
                        item.Tafsils.Add(trsItem.CashInfo.Tafsil);
                    if (trsItem.Bakninfo.Code > 0 && trsItem.Bakninfo.Tafsil.Code > 0)
                        item.Tafsils.Add(trsItem.Bakninfo.Tafsil);
                });
                item.ReferenceTbl = "RizFactor";
            });
            await accountingServices.SetSanadDetailSTafsillevelAsync(factorAccArticle, connection);
            accDocument.Artikle.AddRange(factorAccArticle);
            // The command is reset so the batch below runs only when a link statement was
            // appended.
            sqlCommand = "";
            // The accounting document is inserted only when the invoice's sale system has
            // HasAccDocument set and there is at least one article.
            bool hasAccDocument = (await RepositoryServices.RunGetSqlResultAsync(connection, $"SELECT HasAccDocument FROM SaleSystem WHERE Code = {Ansanad.SaleSystemCode}")).ToBool(false);
            if (hasAccDocument)
            {
                if (accDocument.Artikle.Count > 0)
                {
                    // Articles are ordered by Bastankar and then by account code before insertion.
                    accDocument.Artikle = accDocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                    // The old document code and reference number are reused, so the rebuilt
                    // document keeps its identity.
                    accDocument.Code = accDocumentCode;
                    accDocument.AtfCode = AtfCode;
                    accDocument.SalMali = LoginInfo.CurrentYear;
                    accDocument.SystemSanad = registrationSystem;
                    accDocument.SaderKonandeh = LoginInfo.UserName;
                    accDocument.CodeSanadType = 1;
                    accDocument.Doc_DateM = Ansanad.Date.Date;
                    accDocument.Summery = registrationSystem == "Sale" ? _translate.GetValue("صادره از سیستم خرید و فروش") : _translate.IssuedFromBuySellAndWarehouseSystem;
                    // A branch code that is missing or not positive is stored as -1.
                    accDocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong(-1);
                    accDocument.Summery += " " + Ansanad.Summery;
                    ResultModel hsReturnValue = await accountingServices.InsertDocumentServisecAsync(connection, accDocument, "", false);
                    if (hsReturnValue.Result.Not())
                        return hsReturnValue;
                    returnValue.FinalMessage.AddRange(hsReturnValue.FinalMessage);
                    // Links the invoice, and the treasury document when it has rows, to the newly
                    // inserted accounting document.
                    sqlCommand = $@"
                        UPDATE Factor 
                           SET CodeHsSanad = {accDocument.Code} 
                         WHERE Code = {Ansanad.Code} 
                           AND salMali = {Ansanad.Salmali}
                    ";
                    if (TrsSanad.Code > 0 && TrsSanad.TrsDetail.Count > 0)
                        sqlCommand += $@"
                            UPDATE Trs_SanadS 
                               SET CodeHs_Sanad = {accDocument.Code} 
                             WHERE Code = {TrsSanad.Code}
                        ";

                }
            }
            // Restores the invoice-to-treasury link removed earlier, now pointing at the current
            // treasury document code.
            if (TrsSanad.Code > 0 && TrsSanad.TrsDetail.Count > 0)
                sqlCommand += $@" 
                    INSERT INTO Factor_TasvehTrs
                               (Factor_No
                               ,Factor_Salmali
                               ,Id_SanadTrs) 
                         VALUES
                               ({Ansanad.Code}
                               ,{Ansanad.Salmali}
                               ,{TrsSanad.Code})
                    ";
            // Failures in the link updates, the voiding and the stock checks return
            // ErrorPerformingOperation with the exception message in ErrorDescription.
            try
            {
                if (sqlCommand.IsNotEmpty())
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                // In the correction path, the original invoice is marked IsEbtal only after the
                // correction invoice and its links are stored.
                if (Ansanad.IsCorrection)
                {
                    sqlCommand = $"UPDATE Factor SET IsEbtal = 1 WHERE Code = {mainFactorCode} AND SalMali = {Ansanad.Salmali}";
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                }
                // Stock is checked only for invoice types that affect inventory.
                if (isEffectInventory)
                {
                    List<SaleDocumentArtiklDto> productCheckList = new();
                    bool isNegativeStore = (await generalServices.GetKeyValueAsync("AnbarAllowNegative", "Public", false, connection)).ToBool(false);
                    bool hasSerialProduct = Ansanad.Details.Any(x => x.Product.StateSerial.ToString().Contains("1"));
                    // When negative stock is not allowed, every non-service line and every removed
                    // line is checked. When it is allowed, only serial lines and removed serial
                    // lines are checked. Without any serial items nothing is checked.
                    if (isNegativeStore.Not())
                        productCheckList = Ansanad.Details.Where(x => x.Product.IsServices.Not()).ToList();
                    else if (hasSerialProduct || deletedProduct.Any(x => x.ProductSerialNumber.IsNotEmpty()))
                    {
                        productCheckList = Ansanad.Details.Where(x => x.Product.StateSerial.ToString().Contains("1")).ToList();
                        deletedProduct = deletedProduct.Where(x => x.ProductSerialNumber.IsNotEmpty()).ToList();
                    }
                    else
                        deletedProduct.Clear();
                    if (productCheckList.Count > 0)
                    {
                        // Store names are cached by store code, so each store is looked up once
                        // per loop.
                        Dictionary<long, string> storeNameCache = new();
                        foreach (var item in productCheckList)
                        {
                            // Lines whose store cannot be resolved to a positive code are skipped.
                            long itemStoreCode = ResolveItemStoreCode(Ansanad, item);
                            if (itemStoreCode <= 0)
                                continue;
                            string storeName = await ResolveStoreNameForRemaineAsync(connection, Ansanad, itemStoreCode, storeNameCache);
                            // Each failing product adds its own message; all lines are checked
                            // before the method fails.
                            string ErrorMessage = await CheckRemainedInUpdate(new SaleArticleProduct()
                            {
                                ProductId = item.Product.Id,
                                ProductName = item.Product.Name,
                                ProductSerialNumber = item.ProductSerialNumber,
                                ProductCode = item.Product.Code,
                                PropertyCode = item.CodePartProperty
                            }, itemStoreCode, Ansanad.Date, storeName, connection);
                            if (ErrorMessage.IsNotEmpty())
                            {
                                returnValue.ErrorMessage.Add(ErrorMessage);
                            }
                        }
                    }
                    if (deletedProduct.Count > 0)
                    {
                        Dictionary<long, string> storeNameCache = new();
                        foreach (var item in deletedProduct)
                        {
                            // A removed line uses its stored store code, then the document's
                            // store; with neither, it is skipped.
                            long itemStoreCode = item.StoreCode > 0 ? item.StoreCode : (Ansanad.Anbar?.Code > 0 ? Ansanad.Anbar.Code : 0);
                            if (itemStoreCode <= 0)
                                continue;
                            string storeName = await ResolveStoreNameForRemaineAsync(connection, Ansanad, itemStoreCode, storeNameCache);
                            string ErrorMessage = await CheckRemainedInUpdate(new SaleArticleProduct()
                            {
                                ProductId = item.ProductId,
                                ProductName = item.ProductName,
                                ProductSerialNumber = item.ProductSerialNumber,
                                ProductCode = item.ProductCode,
                                PropertyCode = item.PropertyCode
                            }, itemStoreCode, Ansanad.Date, storeName, connection);
                            if (ErrorMessage.IsNotEmpty())
                            {
                                returnValue.ErrorMessage.Add(ErrorMessage);
                            }
                        }
                    }
                    if (returnValue.ErrorMessage.Count > 0)
                    {
                        returnValue.Result = false;
                        return returnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue.Result = false;
                returnValue.ErrorDescription.Add(ex.Message);
                returnValue.ErrorMessage.Add(_translate.ErrorPerformingOperation);
                return returnValue;
            }
            // Result is true only when no error message was collected along the way.
            returnValue.Result = returnValue.ErrorMessage.Count == 0;
            returnValue.ReturnValue = Ansanad.Code.ToString();
            return returnValue;
        }

        /// <summary>
        /// Turns a value into an N-prefixed Unicode SQL literal with single quotes doubled, for
        /// example O'Neil becomes N'O''Neil'. A null or empty value becomes the unquoted NULL.
        /// </summary>
        private static string ToSqlTextLiteral(string? value)
        {
            if (string.IsNullOrEmpty(value))
                return "NULL";
            return "N'" + value.Replace("'", "''") + "'";
        }

    }
}
