/*
 * Edits a saved sale or warehouse invoice on one open connection, running checks first and then
 * rebuilding every record that hangs off the invoice. It rejects the edit if the total drops
 * without permission, if the invoice or its linked inverse document is finalised, if quantities
 * already drawn by later documents would be undercut, or if its POS session is closed. POS
 * invoices are handed off to UpdatePosFactorAsync and end there. Otherwise it re-saves the linked
 * treasury document, deletes or reuses the accounting document, and saves the invoice itself,
 * either in place or as a new correction document. It then writes one accounting document from the
 * collected articles, re-links everything with a single SQL batch and checks stock for changed and
 * removed items.
 */
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Dal.Acc;
using RENNOTIA.Valtelix.UI.Dal.Cash;
using RENNOTIA.Valtelix.UI.Dal.Help;
using RENNOTIA.Valtelix.UI.Dal.Tax;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Models.Trs;
using RENNOTIA.Valtelix.UI.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Utils;
using Utils.KeysunService;
using static RENNOTIA.Valtelix.UI.Utils.ConstManager;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public partial class SaleServices : BaseService
    {
        /// <summary>
        /// Returns a ResultModel whose Result is false with translated messages on the first failed
        /// check; on success ReturnValue holds the invoice code, which is the new correction
        /// document's code when Ansanad.IsCorrection is set. deletedProducts, if given, is extended
        /// in place with the removed rows found below.
        /// </summary>
        public async Task<ResultModel> EditAnSanadServisecAsync(SqlConnection connection, AnDocument Ansanad,
            List<TrsDocumentArtiklDto> TrsRizSanad, List<PaymentPartDetailModel> paymentPartList,
            decimal RoundsanadValue, List<SaleArticleProduct> deletedProducts = null)
        {
            // Built with the same injected dependencies as this service; it is reused later for
            // the negative-stock setting.
            GeneralServices generalServices = new GeneralServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            // The key value falls back to -1 when missing or not numeric, so no customer code
            // matches it and the free-text description is always cleared.
            long defaultCustomer = (await generalServices.GetKeyValueAsync("DefaultCustomer", "Public", false, connection)).ToLong(-1);
            if (defaultCustomer != Ansanad.Customer.Code)
            {
                Ansanad.CustomerDesc = null;
            }
            // The document type's child data is loaded before validation and before later reads of
            // SanadType.Code, ParentCode and Name.
            await Ansanad.SanadType.SetChildAsync(_translate, connection);

            ResultModel returnValue = await ValidateFactorAsync(Ansanad, EnumManager.OperationMode.Update, connection);
            if (returnValue.Result.Not()) return returnValue;

            // Counts role limits of the logged-in user that name this item; the user code is
            // inlined into the SQL text.
            string sqlCommand = $@"SELECT COUNT(*)
FROM Gn_RolLimits T1
INNER JOIN Gn_RolsUsers T2 ON T1.CodeRol = T2.CodeRols
WHERE TypeCode = 4 
   AND ItemName = 'EditAndDecreaseInvoiceNetPriceAccess'
   AND FormName = 'GeneralAccess'
   AND T2.CodeUser = {LoginInfo.UserCode}";
            // True when the user has no matching role-limit row, so the decrease check below runs
            // only for users who have at least one such row.
            bool editAccess = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1) <= 0;
            if (editAccess.Not())
            {
                // Stored net total per row is amount minus row discount plus tax plus toll, the
                // same formula applied to the incoming details below. Example: stored 1,000 and
                // edited 900 gives 900 < 1,000, so the edit is refused; 1,000 or more passes.
                sqlCommand = $"select sum(SumMablagh - Takhfif_Riz + MablaghMaliyat + MablaghAvarez) from RizFactor where factor_no = {Ansanad.Code} and salmali = {Ansanad.Salmali}";
                decimal factorSumNetPrice = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToDecimal();
                decimal sumNetPrice = 0;

                foreach (SaleDocumentArtiklDto item in Ansanad.Details)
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
            // Loads the stored header together with its type's parent code and inventory flag;
            // these stored values drive every later branch, not the values sent by the caller.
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
            List<dynamic> factorData = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);
            // A missing row yields -1, which fails the positive check just below.
            long factorSerial = (factorData?.GetFieldValue("Code")).ToLong(-1);

            if (factorSerial.Not(ip => ip > 0))
            {
                returnValue.ErrorMessage.Add(_translate.IntendedFactorNotExist);
                returnValue.Result = false;
                return returnValue;
            }
            bool isCertain = (factorData.GetFieldValue("Gatee"))?.ToBool() ?? false;
            string documentTypeName = (factorData.GetFieldValue("Name")).ToString();
            long PosSystemCode = (factorData?.GetFieldValue("CodePosSystem")).ToLong(-1);
            long accDocumentCode = factorData.GetFieldValue("CodeHsSanad").ToLong(-1);
            long documentTypeParentCode = factorData.GetFieldValue("CodeMoadel").ToLong(-1);
            bool isEffectInventory = factorData.GetFieldValue("StateMojodi").ToBool(false);
            // Stays -1 unless the parent-code-14 branch finds a linked document.
            long inverseFactorSerial = -1;

            // A finalised invoice can still be edited only as a correction, which later creates a
            // new document and leaves this one in place.
            if (isCertain && !Ansanad.IsCorrection)
            {
                returnValue.Result = false;
                returnValue.ErrorMessage.Add(string.Format(_translate.Format_SerialNumber_IsDefinitive_EditDeleteImpossible, documentTypeName, Ansanad.Code));
                return returnValue;
            }

            // For this parent code the invoice has a paired document whose rows point back to this
            // invoice's rows through CodeRizMabna. Its rows are deleted here and rebuilt under the
            // same serial after this invoice is saved.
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
                List<dynamic> inverseFactorData = await RepositoryServices.RunGetTempDataSetAsync(connection, sqlCommand);
                bool isCertainInverseFactor = (inverseFactorData.GetFieldValue("Gatee"))?.ToBool() ?? false;
                string documentTypeNameInverseFactor = (inverseFactorData.GetFieldValue("Name")).ToString();
                inverseFactorSerial = (inverseFactorData.GetFieldValue("Factor_No")).ToLong(-1);

                // A finalised paired document blocks the edit before anything has been deleted.
                if (isCertainInverseFactor)
                {
                    returnValue.Result = false;
                    returnValue.ErrorMessage.Add(string.Format(_translate.Format_SerialNumber_IsDefinitive_EditDeleteImpossible, documentTypeNameInverseFactor, inverseFactorSerial));
                    return returnValue;
                }
                sqlCommand = $@"
                    DELETE RizFactor 
                     WHERE SalMali = {Ansanad.Salmali} 
                       AND Factor_No = {inverseFactorSerial} 
                ";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
            }
            // Finds other invoices whose rows were created from this invoice's rows, meaning some
            // quantity has already been drawn from it.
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
            List<long> referencedFactor = await RepositoryServices.RunGetTempDataSetAsync<long>(connection, sqlCommand);
            if (referencedFactor.Count > 0)
            {
                SaleDocumentModel factor = await GetFactorAsync(Ansanad.Code, Ansanad.Salmali, true, connection);
                // Only articles with consumed quantity matter. Example: Amount 10 and RemainAmount
                // 4 means 6 are consumed, so the edited line must keep at least 6.
                var fetchedArticles = factor.Artikles.Where(x => x.Amount > x.RemainAmount);

                foreach (SaleArticleViewModel item in fetchedArticles)
                {
                    // Incoming lines are matched by product id, plus "-" and the part-property
                    // code when that code is positive, which is the format ProductId uses here.
                    SaleDocumentArtiklDto detail = Ansanad.Details.FirstOrDefault(x => x.Product.Id + (x.CodePartProperty > 0 ? "-" + x.CodePartProperty : "") == item.ProductId);
                    if (detail == null || detail.Qty < item.Amount - item.RemainAmount)
                    {
                        returnValue.ErrorMessage.Add(string.Format(_translate.GetValue("تعداد مانده کالای {0} کمتر از تعداد وارد شده است، امکان ویرایش وجود ندارد"), item.ProductName));
                    }
                }
                // All shortfalls are gathered first, so the user sees every offending product at
                // once.
                if (returnValue.ErrorMessage.Count > 0)
                {
                    returnValue.Result = false;
                    return returnValue;
                }
                // While other documents depend on this invoice, its date, time, reference, centre,
                // customers and marketer are forced back to the stored values, so only lines and
                // amounts can change.
                Ansanad.Date = factor.Header.FactorDate.Value;
                Ansanad.InsertTime = factor.Header.FactorTime;
                Ansanad.CodeAtf = factor.Header.CodeAtf;
                Ansanad.SlCenter.Code = factor.Header.ShoppingCenterCode.ToLong(-1);
                Ansanad.Customer.Code = factor.Header.CustomerCode;
                Ansanad.Customer2.Code = factor.Header.Customer2Code.ToLong(-1);
                Ansanad.Vaseteh.Code = factor.Header.MarketerCode.ToLong(-1);
            }
            // POS invoices are refused if their session is closed; otherwise they are fully
            // handled by UpdatePosFactorAsync and none of the treasury or accounting steps below
            // run.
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

            // The accounting document's reference number is kept so that the rebuilt accounting
            // document can reuse it below.
            sqlCommand = $@"
                SELECT AtfCode 
                  FROM TblSanad WITH(NOLOCK) 
                 WHERE Code = {accDocumentCode} 
                   AND Salmali = {Ansanad.Salmali}
            ";
            long atfCode = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);

            // The treasury document linked to this invoice through Factor_TasvehTrs; -1 when there
            // is no link.
            sqlCommand = $@"
                SELECT Id_SanadTrs 
                  FROM Factor_TasvehTrs WITH(NOLOCK) 
                 WHERE Factor_No = {Ansanad.Code} 
                   AND Factor_Salmali = {Ansanad.Salmali}
            ";
            long codeTrsSanad = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand)).ToLong(-1);

            sqlCommand = "SELECT CodeAtfSanad FROM Trs_SanadS WHERE code = " + codeTrsSanad.NullIf("null");
            long codeAtfSanad = (await RepositoryServices.RunGetSqlResultAsync(connection, sqlCommand))
                .ToLong(defaultValue: -1);

            // Carries the existing treasury code and reference, so a positive Code selects update
            // rather than insert below. Its details are the caller's treasury lines, which later
            // also supply cash and bank tafsils.
            TrsDocument TrsSanad = new TrsDocument()
            {
                Salmali = Ansanad.Salmali,
                Code = codeTrsSanad,
                CodeAtfSanad = codeAtfSanad,
                DocDate = Ansanad.Date,
                TrsDetail = TrsRizSanad
            };
            // Starts empty and collects articles from the treasury save and then from the invoice
            // save, ending as one combined accounting document.
            HsDocument accDocument = new HsDocument();

            // The link row is removed before re-saving; it is inserted again in the final batch
            // with the current treasury code.
            if (codeTrsSanad > 0)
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
                catch (Exception fee)
                {
                    returnValue.Result = false;
                    returnValue.ErrorDescription.Add(fee.Message);
                    returnValue.ErrorMessage.Add(_translate.ErrorPerformingOperation);
                    return returnValue;
                }
            }
            // Only when an accounting document exists, the statement clearing CodeHsSanad is
            // prepared here. It is not run directly but passed to the treasury and accounting
            // delete or update calls below.
            if (accDocumentCode > 0)
                sqlCommand = $@"
                    UPDATE Factor 
                       SET CodeHsSanad = NULL 
                     WHERE SalMali = {Ansanad.Salmali} 
                       AND Code = {Ansanad.Code}
                ";

            AccountingServices accountingServices = new AccountingServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            TrsServices trsServices = new TrsServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);

            // Starts as "Anbar" and becomes "Sale" when the type is in the sale document list. It
            // is passed to every treasury and accounting call and picks the accounting summary
            // text.
            string registrationSystem = "Anbar";
            List<long> documentTypeBuySale = DocumentTypeParentList(_translate)
                .Where(x => x.IsSaleDocument)
                .Select(x => x.Code).ToList();

            if (documentTypeBuySale.Contains(Ansanad.SanadType.Code)) registrationSystem = "Sale";

            // Four cases. New lines with no existing treasury document: validate, insert and drop
            // the old accounting document. Lines and an existing document: update it. No lines but
            // an existing document: delete it. Nothing on either side but an accounting document
            // exists: delete that document.
            if (TrsRizSanad.Count > 0 && codeTrsSanad.Not(ip => ip > 0))
            {
                returnValue = await trsServices.CheckValidDataTrsDocumentAsync(
                    connection,
                    TrsSanad);
                if (returnValue.Result.Not()) return returnValue;

                returnValue = await trsServices.InsertTrsSanadServices2Async(
                    connection,
                    TrsSanad,
                    accDocument,
                    registrationSystem
                    );
                if (returnValue.Result.Not()) return returnValue;

                if (accDocumentCode > 0)
                {
                    returnValue = await accountingServices.DeleteDocumentServicesAsync(
                        connection,
                        [accDocumentCode.ToString()],
                        Ansanad.Salmali,
                        false, true,
                        sqlCommand,
                        registrationSystem);
                    if (returnValue.Result.Not()) return returnValue;
                }

                // The message uses CodeAtfSanad as set on TrsSanad by the insert call.
                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_RegisterSuccessfully, TrsSanad.CodeAtfSanad));
            }
            else if (TrsRizSanad.Count > 0 && codeTrsSanad > 0)
            {
                returnValue = await trsServices.UpdateTrsDocumentServiceAsync(
                    connection,
                    TrsSanad,
                    accDocument,
                    registrationSystem,
                    sqlCommand);
                if (returnValue.Result.Not()) return returnValue;

                returnValue.FinalMessage.Add(string.Format(_translate.Format_TreasuryDocumentNumber_EditSuccessfully, TrsSanad.CodeAtfSanad));
            }
            else if (TrsRizSanad.Count <= 0 && codeTrsSanad > 0)
            {
                returnValue = await trsServices.DeleteTrsDocumentServiceAsync(
                    connection,
                    [codeTrsSanad],
                    true,
                    registrationSystem,
                    extraQuery: sqlCommand);
                if (returnValue.Result.Not()) return returnValue;
            }
            else if (TrsRizSanad.Count <= 0 && codeTrsSanad <= 0 && accDocumentCode > 0)
            {
                returnValue = await accountingServices.DeleteDocumentServicesAsync(
                    connection,
                    [accDocumentCode.ToString()],
                    Ansanad.Salmali,
                    false, true, sqlCommand,
                    registrationSystem);
                if (returnValue.Result.Not()) return returnValue;
            }
            // Party and warehouse children are loaded so that their tafsils can be attached to
            // each treasury-generated accounting article below.
            await Ansanad.Customer.SetChildAsync(connection);
            await Ansanad.SlCenter.SetChildAsync(connection);
            await Ansanad.Customer2.SetChildAsync(connection);
            await Ansanad.Vaseteh.SetChildAsync(connection);
            await Ansanad.Anbar.SetChildAsync(connection);
            await Ansanad.AnbarMoghabel.SetChildAsync(connection);
            foreach (var item in accDocument.Artikle)
            {
                item.Tafsils.Add(Ansanad.Customer.TafsilInfo);
                item.Tafsils.Add(Ansanad.Customer2.TafsilInfo);
                item.Tafsils.Add(Ansanad.Anbar.Tafsil);
                item.Tafsils.Add(Ansanad.SlCenter.Tafsil);
                item.Tafsils.Add(Ansanad.Vaseteh.TafsilInfo);
                // Marks these articles as coming from treasury rows, unlike the invoice articles
                // tagged "RizFactor" further down.
                item.ReferenceTbl = "Trs_Rizsanad";
            }
            await accountingServices.SetSanadDetailSTafsillevelAsync(accDocument.Artikle, connection);

            #region Deleted product part
            // Selects stored non-service rows whose product id plus serial and whose part property
            // are both absent from the incoming lines. Example: an incoming id "A12-3" with serial
            // S contributes N'A12S' and property 3, while "A12" contributes property 0.
            sqlCommand = $@"   SELECT ProductCode = Code_Kala 
         ,ProductName = Ka.Name
         ,ProductId = Ka.Shenaseh
         ,ProductSerialNumber = Rz.SerialNo
         ,PropertyCode = CodePartProperty
     FROM RizFactor Rz
    INNER JOIN Kala Ka ON Ka.Code = Rz.Code_Kala
    WHERE SalMali = {Ansanad.Salmali} 
      AND Factor_No = {Ansanad.Code}
      AND Ka.Shenaseh + ISNULL(Rz.SerialNo,'') 
      NOT IN (
      {Ansanad.Details.Select(x => ToSqlStringLiteral(x.Product.Id?.Split("-")[0] + x.ProductSerialNumber)).Join(",")}
      )
      AND ISNULL(CodePartProperty,-1) NOT IN ({Ansanad.Details.Select(x => x.Product.Id.Contains("-") ? x.Product.Id.Split("-")[1].ToLong(-1) : 0).Join(",")})
      AND Ka.IsServices = 0";
            // The local list drives the stock checks below, while the caller's list only receives
            // a copy of these rows.
            List<SaleArticleProduct> deletedProduct = await RepositoryServices.RunGetTempDataSetAsync<SaleArticleProduct>(connection, sqlCommand);
            if (deletedProducts == null)
                deletedProducts = new List<SaleArticleProduct>();
            deletedProducts.AddRange(deletedProduct);
            #endregion

            #region Create account document
            List<HsArtikle> factorAccArticle = new List<HsArtikle>();
            // Correction path: the original is left untouched and a new finalised document of the
            // first type whose CodeMoadel is 25 is saved with the edited content. Its number comes
            // from the original type's sequence and its date is now.
            if (Ansanad.IsCorrection)
            {
                string sqlCommand2 = @"SELECT TOP 1 Code,Name FROM FactorTypes WHERE CodeMoadel = 25";
                List<dynamic> correctionTypeData = await RepositoryServices.RunGetTempDataSetAsync(BaseService.GetConnection(connection), sqlCommand2);
                var correctionType = correctionTypeData.GetFieldValue("Code");
                AnDocument correctionDocument = new AnDocument();

                correctionDocument = TeamTools.MappingModel<AnDocument>(Ansanad);
                correctionDocument.SanadType.Code = correctionType.ToLong();
                correctionDocument.Date = DateTime.Now;
                correctionDocument.InsertTime = correctionDocument.Date.GetFullTime();
                // Code -1 makes AnFactorSaveServicesAsync save it as a new document, after which
                // correctionDocument.Code holds the new code used in the update below.
                correctionDocument.Code = -1;
                correctionDocument.Id = await GetMaxInvoiceNumberAsync(Ansanad.SanadType.Code, connection);
                correctionDocument.Summery = string.Format(_translate.GetValue("سند اتوماتیک بابت اصلاح صورت حساب مالیاتی شماره {0}"), Ansanad.Id);
                correctionDocument.IsCertain = true;
                await correctionDocument.SanadType.SetChildAsync(_translate, connection);
                List<SaleArticleViewModel> mainArticleList = await GetArticleListAsync(Ansanad.Code, Ansanad.Salmali, connection, false);

                ResultModel correctionReturnValue = await AnFactorSaveServicesAsync(connection, correctionDocument, null, 0, factorAccArticle, false, null, Ansanad.SanadType);
                if (correctionReturnValue.Result.Not()) return correctionReturnValue;

                // Marks the new document finalised and copies the original's TaxId into its
                // IrTaxId, along with its tax type and template, or NULL when those are missing.
                // The row is looked up in the current login year.
                sqlCommand2 = $@"UPDATE Factor 
   SET Gatee = 1
      ,IrTaxId = '{factorData.GetFieldValue("TaxId")}'
      ,CodeTaxType = {(factorData.GetFieldValue("CodeTaxType").ToLong(-1).NullIf("null"))}
      ,CodeTaxTmpl = {(factorData.GetFieldValue("CodeTaxTmpl").ToLong(-1).NullIf("null"))}
 WHERE SalMali = {LoginInfo.CurrentYear} 
   AND Code = {correctionDocument.Code}";
                await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand2);
                returnValue.FinalMessage.Add(string.Format(_translate.GetValue("سند اصلاحی به شماره {0} ثبت شد"), correctionDocument.Id));
                // After this, Ansanad refers to the correction document, so the link rows,
                // accounting update and returned code all point to it; mainFactorCode keeps the
                // original, which is flagged IsEbtal in the final try block.
                mainFactorCode = Ansanad.Code;
                Ansanad.Code = correctionDocument.Code;
                Ansanad.Id = correctionDocument.Id;
            }
            else
            {
                // Normal path: the invoice is saved in place with rounding, payment parts and tax
                // registration, and its accounting articles are appended to factorAccArticle.
                returnValue = await AnFactorSaveServicesAsync(connection, Ansanad, RoundsanadValue: RoundsanadValue, artikles: factorAccArticle, registerTaxAndRemider: true, PaymentPartList: paymentPartList);
                if (returnValue.Result.Not()) return returnValue;
                returnValue.FinalMessage.Add(string.Format(_translate.Format_Factor_WithNumber_EditSuccessfully, Ansanad.SanadType.Name, Ansanad.Id));

                // Rebuilds the paired document whose rows were deleted earlier, under the same
                // serial inverseFactorSerial, using the type set by the
                // AnbarSanadMoadelEnteghalAnbar key value.
                if (Ansanad.SanadType.ParentCode == 14)
                {
                    AnDocument anDocumentInverse = new AnDocument();
                    long documentTypeInverseCode = (await RepositoryServices.RunGetSqlResultAsync(connection, "SELECT C = dbo.Fn_Gn_GetKeyValue(N'AnbarSanadMoadelEnteghalAnbar',N'Public')")).ToLong(-1);
                    anDocumentInverse = TeamTools.MappingModel<AnDocument>(Ansanad);
                    anDocumentInverse.Code = inverseFactorSerial;
                    anDocumentInverse.SanadType.Code = documentTypeInverseCode;
                    await anDocumentInverse.SanadType.SetChildAsync(_translate, connection);
                    // The paired document is dated ten seconds after this invoice so that it
                    // follows it in time.
                    anDocumentInverse.Date = anDocumentInverse.Date.AddSeconds(10);
                    anDocumentInverse.InsertTime = anDocumentInverse.Date.GetFullTime();
                    // The counterpart warehouse becomes the main warehouse and the counterpart is
                    // cleared, so stock moves the other way from this invoice.
                    anDocumentInverse.Anbar.Code = anDocumentInverse.AnbarMoghabel.Code;
                    await anDocumentInverse.Anbar.SetChildAsync(connection);
                    anDocumentInverse.AnbarMoghabel.Code = -1;
                    // Lines come from the just-saved rows of this invoice, not from the incoming
                    // details, so the pair mirrors what was actually stored.
                    List<SaleArticleViewModel> mainArticleList = await GetArticleListAsync(Ansanad.Code, Ansanad.Salmali, connection, false);
                    anDocumentInverse.Details = MappingFactorArticleList(mainArticleList, true);
                    ResultModel anInverseReturnValue = await AnFactorSaveServicesAsync(connection, anDocumentInverse, RoundsanadValue: RoundsanadValue, artikles: factorAccArticle, registerTaxAndRemider: true);
                    if (anInverseReturnValue.Result.Not()) return anInverseReturnValue;
                    returnValue.FinalMessage.Add(string.Format(_translate.Format_Factor_WithNumber_EditSuccessfully, anDocumentInverse.SanadType.Name, anDocumentInverse.Id));
                }
            }
            // Every invoice accounting article gets the cash and bank tafsils of each treasury
            // line, but only where both the account and its tafsil have positive codes.
            factorAccArticle.ForEach(item =>
            {
                TrsSanad.TrsDetail.ForEach(trsItem =>
                {
                    if (trsItem.CashInfo.Code > 0 && trsItem.CashInfo.Tafsil.Code > 0) item.Tafsils.Add(trsItem.CashInfo.Tafsil);
                    if (trsItem.Bakninfo.Code > 0 && trsItem.Bakninfo.Tafsil.Code > 0) item.Tafsils.Add(trsItem.Bakninfo.Tafsil);
                });
                item.ReferenceTbl = "RizFactor";
            });
            await accountingServices.SetSanadDetailSTafsillevelAsync(factorAccArticle, connection);
            accDocument.Artikle.AddRange(factorAccArticle);
            // Reset so that the following statements accumulate into one batch that runs at most
            // once.
            sqlCommand = "";

            // The accounting document is written only when the sale system allows it and at least
            // one article was collected; otherwise CodeHsSanad stays as set earlier.
            bool hasAccDocument = (await RepositoryServices.RunGetSqlResultAsync(connection, $"SELECT HasAccDocument FROM SaleSystem WHERE Code = {Ansanad.SaleSystemCode}" )).ToBool(defaultValue: false);
            if (hasAccDocument)
            {
                if (accDocument.Artikle.Count > 0)
                {
                    // Articles are ordered by the Bastankar value and then by Moain code before
                    // insert.
                    accDocument.Artikle = accDocument.Artikle.OrderBy(x => x.Bastankar).ThenBy(x => x.Moain.Code).ToList();
                    // Reuses the previous accounting code and reference number, which stay -1 when
                    // there was none.
                    accDocument.Code = accDocumentCode;
                    accDocument.AtfCode = atfCode;
                    accDocument.SalMali = LoginInfo.CurrentYear;
                    accDocument.SystemSanad = registrationSystem;
                    accDocument.SaderKonandeh = LoginInfo.UserName;
                    accDocument.CodeSanadType = 1;
                    accDocument.Doc_DateM = Ansanad.Date.Date;
                    accDocument.Summery =
                        registrationSystem == "Sale" ? _translate.GetValue("صادره از سیستم خرید و فروش") : _translate.IssuedFromBuySellAndWarehouseSystem;
                    // Branch owner is -1 when the login branch code is missing or not positive.
                    accDocument.CodeOwnerShobeh = LoginInfo.BranchCode.ToLong(-1) <= 0 ? -1 : LoginInfo.BranchCode.ToLong();
                    accDocument.Summery += " " + Ansanad.Summery;

                    ResultModel hsReturnValue = await accountingServices.InsertDocumentServisecAsync(
                        connection,
                        accDocument);
                    if (hsReturnValue.Result.Not()) return hsReturnValue;
                    returnValue.FinalMessage.AddRange(hsReturnValue.FinalMessage);

                    // Links the invoice, and the treasury document when present, to the accounting
                    // code returned by the insert.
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
            // Restores the link row removed earlier, now pointing at the current treasury document
            // code.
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
            // Any exception in the batch or the stock checks is turned into the generic error,
            // with the raw message kept in ErrorDescription.
            try
            {
                if (sqlCommand.IsNotEmpty())
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);

                if (Ansanad.IsCorrection)
                {
                    sqlCommand = $@"UPDATE Factor SET IsEbtal = 1 WHERE Code = {mainFactorCode} AND SalMali = {Ansanad.Salmali}";
                    await RepositoryServices.RunExecuteCommandAsync(connection, sqlCommand);
                }

                // Runs only for types that affect stock. It checks whether the remaining stock in
                // this warehouse on this date is still valid for each changed line and each
                // removed row.
                if (isEffectInventory)
                {
                    List<SaleDocumentArtiklDto> productCheckList = new List<SaleDocumentArtiklDto>();
                    bool isNegativeStore = (await generalServices.GetKeyValueAsync("AnbarAllowNegative", "Public", false, connection)).ToBool();
                    bool hasSerialProduct = Ansanad.Details.Any(x => x.Product.StateSerial.ToString().Contains("1"));

                    // If negative stock is not allowed, every non-service line is checked. If it
                    // is allowed, only serial products are checked, and only when serials appear
                    // among the lines or the removed rows. Otherwise nothing is checked.
                    if (isNegativeStore.Not())
                        productCheckList = [.. Ansanad.Details.Where(x => x.Product.IsServices.Not())];
                    else if (hasSerialProduct || deletedProduct.Any(x => x.ProductSerialNumber.IsNotEmpty()))
                    {
                        // A product counts as serial when the text of StateSerial contains "1".
                        productCheckList = [.. Ansanad.Details.Where(x => x.Product.StateSerial.ToString().Contains("1"))];
                        deletedProduct = [.. deletedProduct.Where(x => x.ProductSerialNumber.IsNotEmpty())];
                    }
                    else deletedProduct.Clear();

                    if (productCheckList.Count > 0)
                    {
                        foreach (var item in productCheckList)
                        {
                            // CheckRemainedInUpdate returns an empty string when stock is fine and
                            // a message otherwise; every message is collected before failing.
                            var ErrorMessage = await CheckRemainedInUpdate(new SaleArticleProduct()
                            {
                                ProductId = item.Product.Id,
                                ProductName = item.Product.Name,
                                ProductSerialNumber = item.ProductSerialNumber,
                                ProductCode = item.Product.Code,
                                PropertyCode = item.CodePartProperty
                            },
                                Ansanad.Anbar.Code,
                                Ansanad.Date,
                                Ansanad.Anbar.Name,
                                connection);
                            if (ErrorMessage.IsNotEmpty())
                            {
                                returnValue.ErrorMessage.Add(ErrorMessage);
                            }
                        }
                    }

                    if (deletedProduct.Count > 0)
                    {
                        foreach (var item in deletedProduct)
                        {
                            var ErrorMessage = await CheckRemainedInUpdate(new SaleArticleProduct()
                            {
                                ProductId = item.ProductId,
                                ProductName = item.ProductName,
                                ProductSerialNumber = item.ProductSerialNumber,
                                ProductCode = item.ProductCode,
                                PropertyCode = item.PropertyCode,
                            },
                                Ansanad.Anbar.Code,
                                Ansanad.Date,
                                Ansanad.Anbar.Name,
                                connection);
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
            catch (Exception fee)
            {
                returnValue.Result = false;
                returnValue.ErrorDescription.Add(fee.Message);
                returnValue.ErrorMessage.Add(_translate.ErrorPerformingOperation);
                return returnValue;
            }
            // Success requires an empty error list, including any messages left from earlier
            // steps.
            returnValue.Result = returnValue.ErrorMessage.Count == 0;
            returnValue.ReturnValue = Ansanad.Code.ToString();
            return returnValue;
            #endregion
        }

        /// <summary>
        /// Builds a SQL string literal for the NOT IN list: null or empty gives the bare keyword
        /// null, otherwise N'…' with single quotes doubled. Example: O'Neil becomes N'O''Neil'.
        /// </summary>
        private static string ToSqlStringLiteral(string value)
        {
            if (string.IsNullOrEmpty(value)) return "null";
            return "N'" + value.Replace("'", "''") + "'";
        }
    }
}
