/*
 * Validates and then prices store documents for the logged-in user's current year and branch.
 * ControlStoreDataset loads the qualifying Factor rows up to the end of a given day. It writes
 * their codes into a T-SQL table variable and runs two count checks against it, so it returns data
 * only when both counts are zero. SaveRiyali builds one SQL batch for every row passed in, appends
 * an optional log statement, and executes the whole batch in a single call. Both methods read
 * LoginInfo.CurrentYear and LoginInfo.BranchCode; a branch code that is null or not positive drops
 * every branch filter.
 */
using System.Text;
using Microsoft.Data.SqlClient;
using RENNOTIA.Valtelix.UI.Models;

namespace RENNOTIA.Valtelix.UI.Dal;

public partial class SaleServices : BaseService
{
    /// <summary>
    /// Returns either an error-only result or the loaded rows together with the shared result
    /// object, stopping at the first failed check.
    /// </summary>
    public async Task<ControlStoreDataSet> ControlStoreDataset(string toDate)
    {
        var result = new ResultModel();
        if (toDate.IsEmpty())
        {
            result.Result = false;
            result.ErrorMessage.Add(_translate.EnterToDate);
            return new ControlStoreDataSet { Result = result };
        }

        var Year = LoginInfo.CurrentYear;
        // Nullable on purpose: when BranchCode is null, BranchCode > 0 is false, so the branch
        // condition is left out of every query below.
        long? BranchCode = LoginInfo.BranchCode;
        // The rows are ordered by DateM and InsertTime, so the returned list keeps that order.
        var queryOnCodes = $@" 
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
                   {(BranchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "")}
                 ORDER BY DateM, InsertTime 
            ";
        // Appending 23:59:59 makes the DateM <= @Date test include every row stamped during the
        // requested day, not just those at midnight.
        var Date = (toDate.IsNotEmpty() ? toDate + " 23:59:59" : "").GetSystemDate();
        var data = await RepositoryServices.RunGetTempDataSetAsync<StoreControlDatasetModel>(GetConnection(), queryOnCodes, new { Date, Year, BranchCode });
        // An empty set is reported as an error rather than returned as an empty success.
        if (data.Count == 0)
        {
            result.Result = false;
            result.ErrorMessage.Add(_translate.ThereIsNoValidDocumentToConfirm);
            return new ControlStoreDataSet { Result = result };
        }

        // A table variable only lives inside its own batch, so this script is rebuilt as text and
        // prepended to each count query. Each code is written into the SQL as a literal, one
        // INSERT per loaded row.
        var string_codes = new StringBuilder();
        string_codes.Append(" DECLARE @Temp1 TABLE (Code bigint) ");
        for (int i = 0; i < data.Count; i++)
            string_codes.Append($" INSERT INTO @Temp1 VALUES({data[i].FactorSerial})");

        var confirmationStatus = new StringBuilder();
        confirmationStatus.Append(string_codes);
        // Counts rows of the same year that pass the same filters but are not in @Temp1 and have a
        // DateF earlier than the latest DateF among the loaded rows. The LEFT JOIN with T.Code IS
        // NULL is what keeps only rows outside the loaded set.
        confirmationStatus.Append($@"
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
                   {(BranchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "")}
            ");
        var countResult = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), confirmationStatus.ToString(), new { Date, Year, BranchCode });
        // A null scalar becomes -1, which is not greater than zero, so a missing result lets the
        // check pass.
        var c1 = (countResult ?? "-1").ToLong();
        if (c1 > 0)
        {
            result.Result = false;
            result.ErrorMessage.Add(string.Format(_translate.Format_NumberOf_DocumentsHaveNotBeenConfirmedBeforTheseDocument, c1));
            return new ControlStoreDataSet { Result = result };
        }

        // Clears the builder and re-adds the table-variable script, because the second query runs
        // as a separate batch.
        confirmationStatus.Clear();
        confirmationStatus.Append(string_codes);
        // Counts loaded rows whose Gatee is 0 and that are not flagged by IsEbtal.
        confirmationStatus.Append($@" 
                SELECT COUNT(*)
                  FROM Factor Fc WITH(NOLOCK)
                 INNER JOIN @Temp1 ls ON ls.Code = Fc.Code 
                                     AND Fc.SalMali = @Year
                 WHERE Fc.Gatee = 0
                   AND ISNULL(IsEbtal,0) = 0
                   {(BranchCode > 0 ? "AND Fc.CodeOwnerShobeh = @BranchCode" : "")}
            ");
        var count = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), confirmationStatus.ToString(), new { Date, Year, BranchCode });
        // As above, a null scalar maps to -1 and does not block the result.
        var c2 = (count ?? "-1").ToLong();
        if (c2 > 0)
        {
            result.Result = false;
            result.ErrorMessage.Add(string.Format(_translate.Format_NumberOf_DocumentsInSelectedRangeNotFinalized, c2));
            return new ControlStoreDataSet { Result = result };
        }

        return new ControlStoreDataSet { Result = result, Data = data };
    }

    /// <summary>
    /// Accumulates SQL in sql_S and sends it only after the loop, so an early return inside the
    /// loop leaves the database untouched.
    /// </summary>
    public async Task<ResultModel> SaveRiyali(List<StoreRialDatasetModel> data, bool isSaveInState, string toDate, List<long> productGroupCodeList, List<long> productCodeList, bool log)
    {
        var _generalServices = new GeneralServices(_mediator, _httpContextAccessor, _talrozaService, _gheyasService, _tokenHelper, _translate, _keysunService, _taxService);
        var result = new ResultModel();
        var anbarReyaliType = await _generalServices.GetKeyValueAsync("AnbarReyaliType", "Public");
        // Any setting value other than "1", including null, selects SP_AN_DoOutputPricingKala; "1"
        // selects An_SetFifoRialArtikl.
        var filterByTrimmedQty = anbarReyaliType != "1";
        // Stays empty, so when log is false an empty string is appended to the batch.
        var id = "";
        var BranchCode = LoginInfo.BranchCode;
        try
        {
            var sql_S = new StringBuilder();
            foreach (var model in data)
            {
                // isSaveInState is cleared at the end of the first iteration, so this bulk UPDATE
                // is added at most once, ahead of the first row's statements.
                if (isSaveInState)
                {
                    // Sets GeymatTamamShodeh to the rounded absolute value of Qty * fi * Zarib_Arz
                    // for rows up to @Date. The branch and product lists are written into the
                    // text. In the NOT IN subquery, a row with CodeMoadel 15 and a null
                    // CodeRizMabna makes the CASE yield 15, which removes 15 from the exclusion
                    // list, so that row is updated. Otherwise the CASE yields -1.
                    sql_S.Append($@" 
                            UPDATE Ar 
                               SET GeymatTamamShodeh = Round(ABS(Rz.Qty * Rz.fi * Rz.Zarib_Arz),0)
                              FROM RizFactor Ar 
                             INNER JOIN v_RizFactorLight rz ON Ar.Code = rz.Code 
                             WHERE Rz.DateM <= @Date
                               AND Ar.Code_Hs_SanadAn IS NULL 
                               AND rz.StateMojodi = 1 
                               {(BranchCode > 0 ? $"AND Rz.CodeOwnerShobeh = {BranchCode}" : "")}
                               {(productGroupCodeList.Count > 0 ? $"AND Rz.ParentCode IN ("+ productGroupCodeList.Join(",") + ")" : "")}
                               {(productCodeList.Count > 0 ? $"AND Ar.Code_kala IN (SELECT txt_value FROM dbo.Fn_ParseText2Table('" + productCodeList.Join(",") + "',','))" : "")}
                               AND rz.CodeMoadel NOT IN ( 
                                                         SELECT code 
                                                           FROM v_MoadelBaFactorTypes 
                                                          WHERE HasManualRialAnbar = 0 
                                                            AND StateMojodi = 1 
                                                            AND Code <> (CASE WHEN rz.CodeMoadel = 15 AND Rz.CodeRizMabna IS NULL THEN 15 ELSE -1 END)  
                                                        )
                        ");
                }

                // For rows whose parent document type is 11, a matching Tl_RizSanadTolid row for
                // this serial and year is required. If none exists, the method stops before
                // anything runs.
                if (model.DocumentTypeParentCode == 11)
                {
                    var stS = $" SELECT COUNT(*) FROM Tl_RizSanadTolid WHERE CodeAn_sanad = {model.FactorSerial} AND SalmaliSanad={LoginInfo.CurrentYear}";
                    var result1 = await RepositoryServices.RunGetSqlResultAsync(GetConnection(), stS);
                    var c1 = (result1 ?? "-1").ToLong();
                    if (c1 <= 0)
                    {
                        result.Result = false;
                        result.ErrorMessage.Add(string.Format(_translate.Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerialTolid_AnErrorOccurred, model.FactorSerial));
                        return result;
                    }

                    // Both columns get the same value: a total chosen by Tl.CodeType, divided by
                    // T2.Qty and multiplied by the row's Qty. Example for CodeType 0: Ms 1000, ZT
                    // 200, HH 100 gives 900. With T2.Qty 9 and Rz.Qty 3, (900/9)*3 = 300. CodeType
                    // 1 uses Ms alone, CodeType 2 keeps the existing SumMablagh, and any other
                    // type gives 0.
                    sql_S.Append($@" 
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
                                     WHERE rz.code = {model.ArticleCode}");
                }
                else
                {
                    // Without BEGIN/END, the T-SQL IF guards only the EXECUTE appended next. The
                    // article is priced only while its GeymatTamamShodeh is null or not positive.
                    sql_S.Append($" IF ((SELECT COUNT(*) FROM RizFactor WHERE Code = {model.ArticleCode} AND ISNULL(GeymatTamamShodeh,0) <= 0) > 0 ) ");
                    if (filterByTrimmedQty)
                        sql_S.Append(" EXECUTE dbo.SP_AN_DoOutputPricingKala " + model.ArticleCode + ",0");
                    else
                        sql_S.Append(" EXECUTE dbo.An_SetFifoRialArtikl " + model.ArticleCode);
                }

                isSaveInState = false;
            }

            // Uses the same end-of-day rule as ControlStoreDataset.
            var date = (toDate.IsNotEmpty() ? toDate + " 23:59:59" : "").GetSystemDate();
            // The same dictionary feeds both the log statement and the batch parameters, so @Date
            // resolves in the bulk UPDATE.
            var sObj = new { Date = date }.GetDictionary();
            var strLog = id;
            if (log) strLog = _generalQuery.InsertLogSql("RizFactor", "GeymatTamamshodeh", "", "Edit",
                _translate.MakeRialStoreDocument + " : " + toDate, "-1", sObj);

            sql_S.Append(strLog);
            // Every statement gathered above, plus the log text, goes to the database in this one
            // call.
            await RepositoryServices.RunExecuteCommandWithTranAsync(GetConnection(), sql_S.ToString(), sObj);
            result.FinalMessage.Add(_translate.MakeRialStoreDocumentWasSuccessful);
        }
        catch (Exception e)
        {
            result.Result = false;
            // The message always names the first row's serial and article, whichever statement
            // actually failed.
            result.ErrorMessage.Add(string.Format(_translate.Format_StoreDocumentsWereSuccessfullyRialededBeforeInvoiceSerial_AnErrorOccurred, data[0].FactorSerial, data[0].ArticleCode));
            result.ErrorDescription.Add(e.Message);
            // For SQL errors, the text before the first colon is used as a translation key. A
            // message "X: details" is looked up as "X".
            if (e is SqlException)
            {
                var msg = e.Message;
                if (msg.Contains(":")) msg = msg.Split(":")[0];
                result.ErrorMessage.Add(_translate.GetValue(msg));
            }
        }

        return result;
    }
}
