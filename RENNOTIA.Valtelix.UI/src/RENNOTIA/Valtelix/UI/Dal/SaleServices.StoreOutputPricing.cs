/*
 * Checks and then prices stock output documents for the logged-in fiscal year and branch.
 * GetFactorStorErrors runs three checks in order, each of which can stop it early: are there
 * candidate documents up to the given date, are there earlier qualifying documents left out of
 * that set, and do any candidates have Gatee of 0? Only if all three pass does it return the
 * candidate rows. DoStoreOutputPricingGheymat turns a list of rows into one SQL script made of
 * updates and stored-procedure calls, and runs it as a single transactional command. Both methods
 * read year and branch from LoginInfo and bind the chosen date as the end of that day.
 */
using Microsoft.Data.SqlClient;
using Microsoft.VisualBasic;
using RENNOTIA.Valtelix.Application.Mediator.Sale.Commands;
using RENNOTIA.Valtelix.Application.Mediator.User.Command;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.UI.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.UI.Dal
{
    public class SaleServices : BaseService 
    {
        /// <summary>
        /// The returned Data is set only when every check passes. Each failed check returns at once
        /// with Result false and a single message, so only the first failure is reported.
        /// </summary>
        public async Task<ControlStoreDataSet> GetFactorStorErrors(string toDate)
        {
            var result = new ResultModel();
            // An empty date is rejected before any database call.
            if (toDate.IsEmpty())
            {
                result.Result = false;
                result.ErrorMessage.Add(_translate.EnterToDate);
                return new ControlStoreDataSet { Result = result };
            }
            // A branch code of 0 or less leaves the CodeOwnerShobeh condition out of all three
            // queries, so every branch is included.
            var year = LoginInfo.CurrentYear;
            var branchCode = LoginInfo.BranchCode;

            // Candidate rows have NoeeGardesh and StateMojodi that are not zero, IsEbtal and
            // IsSanadUpdated that are null or 0, the current SalMali, and DateM up to the bound
            // date. They are ordered by DateM and then InsertTime.
            var cmd = @" 
                SELECT FactorSerial = Fc.Code
                      ,FactorNo = Fc.Id
                      ,StateInOut = NoeeGardesh
                      ,FactorDate = DateF
                      ,FactorTypeName = Ft.name
                      ,Fc.InsertTime
                  FROM Factor Fc WITH(NOLOCK) 
                 INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
                 WHERE NoeeGardesh <> 0 
                   AND StateMojodi <> 0 
                   AND ISNULL(IsEbtal,0) = 0 
                   AND ISNULL(IsSanadUpdated,0) = 0 
                   AND Fc.SalMali = @Year
                   AND DateM <= @Date
                   " + (branchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "") + @"
                 ORDER BY DateM, InsertTime 
            ";

            // Adding " 23:59:59" makes the bound cover the whole chosen day. The same parameter
            // object is reused by the two follow-up queries.
            var p = new { Date = (toDate.IsNotEmpty() ? toDate + " 23:59:59" : "").GetSystemDate(), year, branchCode };
            var factorErrors = await RepositoryServices.RunGetTempDataSetAsync<StoreControlDatasetModel>(GetConnection(), cmd, p);
            // Finding no candidates is treated as an error, not as an empty success.
            if (factorErrors.Count == 0)
            {
                result.Result = false;
                result.ErrorMessage.Add(_translate.ThereIsNoValidDocumentToConfirm);
                return new ControlStoreDataSet { Result = result };
            }

            // Declares a table variable and adds one INSERT for each candidate's FactorSerial; for
            // example, three candidates give three INSERT statements. A table variable exists only
            // inside one batch, so this prefix is copied into each follow-up script.
            var temp1 = new StringBuilder();
            temp1.Append(" DECLARE @Temp1 TABLE (Code bigint) ");
            for (int i = 0; i < factorErrors.Count; i++)
            {
                temp1.Append($" INSERT INTO @Temp1 VALUES({factorErrors[i].FactorSerial})");
            }

            var temp2 = new StringBuilder();
            temp2.Append(temp1);
            // Counts qualifying documents of the same year that are not in the candidate set and
            // whose DateF is earlier than the latest candidate DateF. The LEFT JOIN combined with
            // T.Code IS NULL is what leaves the candidates out.
            temp2.Append(@"
                SELECT COUNT(*)
                  FROM Factor Fc WITH(NOLOCK) 
                 INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
                  LEFT JOIN @Temp1 T ON T.Code = Fc.Code 
                                    AND Fc.SalMali = @Year
                 WHERE NoeeGardesh <> 0 
                   AND StateMojodi <> 0 
                   AND ISNULL(Fc.IsSanadUpdated,0) = 0
                   AND T.Code IS NULL
                   AND Fc.SalMali = @Year
                   AND ISNULL(Fc.IsEbtal,0) = 0 
                   AND DateF < (
                                SELECT MAX(DateF)
                                  FROM Factor Fc WITH(NOLOCK)
                                 INNER JOIN @Temp1 T ON T.code = Fc.Code
                                 WHERE SalMali = @Year
                               )
                   " + (branchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "") + @"
            ");

            var docs = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), temp2.ToString(), p);
            // -1 is passed as the fallback, so an unreadable count is not above zero and the check
            // passes.
            var notCheckedDocs = docs.ToLong(-1);
            if (notCheckedDocs > 0)
            {
                result.Result = false;
                result.ErrorMessage.Add(
                    string.Format(_translate.Format_NumberOf_DocumentsHaveNotBeenConfirmedBeforTheseDocument, notCheckedDocs));
                return new ControlStoreDataSet { Result = result };
            }

            // The builder is reset and reseeded with the same table-variable prefix so the second
            // count sees the same candidate set.
            temp2.Clear();
            temp2.Append(temp1);
            // Counts candidates that still have Gatee = 0 and are not IsEbtal.
            temp2.Append(@" 
                SELECT COUNT(*)
                  FROM Factor Fc WITH(NOLOCK)
                 INNER JOIN @Temp1 ls ON ls.Code = Fc.Code 
                                     AND Fc.SalMali = @Year
                 WHERE Fc.Gatee = 0
                   AND ISNULL(IsEbtal,0) = 0
                   " + (branchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "") + @"
            ");
            var result2 = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), temp2.ToString(), p);
            var notFinalizedDocs = result2.ToLong(-1);
            if (notFinalizedDocs > 0)
            {
                result.Result = false;
                result.ErrorMessage.Add(
                    string.Format(_translate.Format_NumberOf_DocumentsInSelectedRangeNotFinalized, notFinalizedDocs));
                return new ControlStoreDataSet { Result = result };
            }

            // On success, Result keeps the values it was created with.
            return new ControlStoreDataSet { Result = result, Data = factorErrors };
        }

        /// <summary>
        /// Builds one script covering every row in data and executes it once inside a transaction.
        /// A production-document row that fails its check returns before anything is executed.
        /// isSaveInState adds a bulk update, the two code lists narrow that update, and log appends
        /// logging SQL to the same script.
        /// </summary>
        public async Task<ResultModel> DoStoreOutputPricingGheymat(List<StoreRialDatasetModel> data, bool isSaveInState, string toDate, List<long> productGroupCodeList = null, List<long> productCodeList = null, bool log = false)
        {
            // A GeneralServices instance is built from this service's own dependencies only to
            // read a setting.
            var general = new GeneralServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
            var result = new ResultModel();
            // When the setting AnbarReyaliType under Public is anything other than "1",
            // non-production rows use SP_AN_DoOutputPricingKala. When it is "1", they use
            // An_SetFifoRialArtikl.
            var sentTypeApply = (await general.GetKeyValueAsync("AnbarReyaliType", "Public")) != "1";
            // id stays empty unless logging is on, so appending it adds nothing to the script.
            var id = "";
            var branchCode = LoginInfo.BranchCode;
            try
            {
                var c = new StringBuilder();

                foreach (var item in data)
                {
                    // This update affects every qualifying RizFactor row up to @Date, not just the
                    // rows passed in data. It sets GeymatTamamShodeh to the rounded absolute value
                    // of Qty*fi*Zarib_Arz; for example, Qty -2, fi 1500 and Zarib_Arz 1 give 3000.
                    // The NOT IN list leaves out CodeMoadel values with HasManualRialAnbar = 0. A
                    // row with CodeMoadel 15 and no CodeRizMabna drops 15 from that list and so is
                    // still updated.
                    if (isSaveInState)
                        c.Append($@" 
                            UPDATE Ar 
                               SET GeymatTamamShodeh = Round(ABS(Rz.Qty * Rz.fi * Rz.Zarib_Arz),0)
                              FROM RizFactor Ar 
                             INNER JOIN v_RizFactorLight rz ON Ar.Code = rz.Code 
                             WHERE Rz.DateM <= @Date
                               AND Ar.Code_Hs_SanadAn IS NULL 
                               AND rz.StateMojodi = 1 
                               {(branchCode > 0 ? $"AND Rz.CodeOwnerShobeh = {branchCode}" : "")}
                               {(productGroupCodeList?.Count > 0 ? $"AND Rz.ParentCode IN ({productGroupCodeList.Join(",")})" : "")}
                               {(productCodeList?.Count > 0 ? $"AND Ar.Code_kala IN (SELECT txt_value FROM dbo.Fn_ParseText2Table('{productCodeList.Join(",")}',','))" : "")}
                               AND rz.CodeMoadel NOT IN ( 
                                                         SELECT code 
                                                           FROM v_MoadelBaFactorTypes 
                                                          WHERE HasManualRialAnbar = 0 
                                                            AND StateMojodi = 1 
                                                            AND Code <> (CASE WHEN rz.CodeMoadel = 15 AND Rz.CodeRizMabna IS NULL THEN 15 ELSE -1 END)  
                                                        )
                        ");
                    // Rows with parent code 11 get a Tl_RizSanadTolid check and a computed update.
                    // All other rows get a conditional procedure call.
                    if (item.DocumentTypeParentCode == 11)
                    {
                        // If the count is zero or unreadable, the whole method stops. Nothing has
                        // been executed yet, so no row is changed.
                        var cmd = $" SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeAn_sanad = {item.FactorSerial} AND SalmaliSanad={LoginInfo.CurrentYear}";
                        var docs = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), cmd);
                        var t1 = docs.ToLong(-1);
                        if (t1 <= 0)
                        {
                            result.Result = false;
                            result.ErrorMessage.Add(
                                string.Format(_translate.Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerialTolid_AnErrorOccurred,
                                item.FactorSerial));
                            return result;
                        }

                        // Sets both GeymatTamamshodeh and SumMablagh of this article to a per-unit
                        // figure for the production order, divided by T2.Qty and multiplied by the
                        // row's Qty. CodeType 0 uses Ms minus ZT plus HH, 1 uses Ms, 2 uses the
                        // row's own SumMablagh, and any other value gives 0. For example, with
                        // CodeType 0, Ms 10000, ZT 1000, HH 500, T2.Qty 10 and Rz.Qty 4, the
                        // result is 950*4 = 3800.
                        c.Append($@" 
                                     UPDATE Rz 
                                        SET GeymatTamamshodeh=(ISNULL(CASE WHEN Tl.CodeType=0 THEN ISNULL(Ms.GeymatTamamShodeh ,0) - ISNULL(ZT.GeymatTamamShodeh,0)+ISNULL(HH.SumHazineh,0) 
                                                               WHEN Tl.CodeType=1 THEN Ms.GeymatTamamShodeh
                                                               WHEN Tl.CodeType=2 THEN ISNULL(Rz.SumMablagh,0) ELSE 0 END,0)/T2.Qty)*Rz.Qty,
                                            SumMablagh=(ISNULL(CASE WHEN Tl.CodeType=0 THEN ISNULL(Ms.GeymatTamamShodeh,0) - ISNULL(ZT.GeymatTamamShodeh,0)+ISNULL(HH.SumHazineh,0)
                                                        WHEN Tl.CodeType=1 THEN Ms.GeymatTamamShodeh 
                                                        WHEN Tl.CodeType=2 Then Isnull(Rz.SumMablagh,0) Else 0 end ,0 )/T2.Qty)*Rz.Qty 
                                     FROM RizFactor rz 
                                     INNER JOIN Tl_RizSanadTolid TL ON rz.Factor_No = Tl.CodeAn_sanad AND rz.SalMali = Tl.SalmaliSanad
                                     LEFT  JOIN Tl_SefareshTolid T2 on t2.Code=Tl.CodeTolid
                                     LEFT JOIN (SELECT Sr.CodeTolid, GeymatTamamShodeh = SUM(Rz.GeymatTamamShodeh * ISNULL(Rz.Zarib_Arz,1))  
                                                FROM RizFactor Rz 
                                                INNER JOIN Tl_RizSanadTolid Sr ON Sr.CodeAn_sanad = Rz.Factor_No AND Sr.SalmaliSanad = Rz.SalMali AND sr.CodeType = 1 
                                                Group by Sr.CodeTolid 
                                               )Ms ON Ms.CodeTolid = Tl.CodeTolid 
                                     LEFT JOIN (SELECT CodeSefaresh, SumHazineh = SUM(IncDec*Hk.Qty) 
                                                FROM Tl_SefareshHazineKhadamat Hk 
                                                INNER JOIN Tl_HazinehKhadamatTypes Ht ON Ht.Code = Hk.CodeHazineKhadamat
                                                Group By CodeSefaresh 
                                               )HH On Hh.CodeSefaresh = Tl.CodeTolid 
                                     LEFT JOIN (Select Sr.CodeTolid, GeymatTamamShodeh = SUM(Rz.SumMablagh * ISNULL(Rz.Zarib_Arz,1)) 
                                                From RizFactor Rz 
                                                INNER JOIN Tl_RizSanadTolid Sr ON Sr.CodeAn_sanad = Rz.Factor_No AND Sr.SalmaliSanad = Rz.SalMali AND sr.CodeType = 2 
                                                INNER JOIN Tl_SefareshTolid Tl ON tl.Code = sr.CodeTolid 
                                                INNER JOIN TL_KartStd Sd ON Sd.Code = Tl.CodeCardStd 
                                                INNER JOIN Factor Fc ON Fc.Code = Sd.CodesanadZayaat AND Fc.SalMali = Sd.SalMali 
                                                GROUP BY Sr.CodeTolid 
                                               )ZT ON Zt.CodeTolid = Tl.CodeTolid 
                                     WHERE rz.code = {item.ArticleCode}");
                    }
                    else
                    {
                        // The IF covers only the EXECUTE that follows. Articles whose
                        // GeymatTamamShodeh is already positive are skipped.
                        c.Append($" IF ((SELECT COUNT(*) FROM RizFactor WHERE Code = {item.ArticleCode}" + 
                            $" AND ISNULL(GeymatTamamShodeh,0) <= 0) > 0 ) ");
                        if (sentTypeApply)
                            c.Append($" EXECUTE dbo.SP_AN_DoOutputPricingKala {item.ArticleCode},0");
                        else
                            c.Append($" EXECUTE dbo.An_SetFifoRialArtikl {item.ArticleCode}");
                    }
                    // Turned off after the first row so the bulk update is added to the script
                    // only once.
                    isSaveInState = false;
                }
                // Only @Date is bound as a parameter. Branch, product and article codes are
                // written directly into the script text.
                var p = TeamTools.GetDictionary(new
                {
                    Date = (toDate.IsNotEmpty() ? toDate + " 23:59:59" : "").GetSystemDate()
                });

                if (log)
                {
                    // The value returned here is appended to the same script, so it runs in the
                    // same transaction as the updates.
                    id = _generalQuery.InsertLogSql("RizFactor", "GeymatTamamshodeh", "", "Edit", _translate.MakeRialStoreDocument + " : " + toDate, "-1", p);
                }

                c.Append(id);
                await RepositoryServices.RunExecuteCommandWithTranAsync(GetConnection(), c.ToString(), p);
                result.FinalMessage.Add(_translate.MakeRialStoreDocumentWasSuccessful);
            }
            catch (Exception e)
            {
                result.Result = false;
                // The message always names the first row in data, whichever row actually failed.
                result.ErrorMessage.Add(string.Format(_translate.Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerial_AnErrorOccurred, data[0].FactorSerial, data[0].ArticleCode));
                result.ErrorDescription.Add(e.Message);
                if (e is SqlException)
                {
                    var sqlE = e.Message;
                    // For a SQL error, the text before the first colon is used as a translation
                    // key; for example, "Key:details" looks up "Key".
                    if (sqlE.Contains(":")) sqlE = sqlE.Split(":")[0];
                    result.ErrorMessage.Add(_translate.GetValue(sqlE));
                }
            }
            return result;
        }
    }
}
