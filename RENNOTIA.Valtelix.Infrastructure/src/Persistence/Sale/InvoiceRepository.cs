/*
 * Turns each request into a SQL string, runs it on the shared connection context and maps the rows
 * onto DTOs or scalars. Paged lists, installment footers and the sync reads go through the
 * inherited GetAllAsync, GetActionFooterAsync and GetSqlPaging. Tax filing reads headers, line
 * details, payments and pending summaries, and writes tax ids, tracking numbers, per-invoice tax
 * info and the TaxError log. Many queries take the fiscal year from the login through _fiscalYear,
 * and others take it from the caller. Two methods depend on order: UpdateTaxInfoAsync reads before
 * it chooses UPDATE or INSERT, and ClearTaxPayersErrorsAsync resets invoices before it deletes
 * their error rows.
 */
using System.Linq.Expressions;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.DTOs.ZennenexClub.Sync.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

/// <summary>
/// Builds raw SQL for invoice lists, tax filing, installments and loyalty-club sync. Most queries
/// are scoped to the login's fiscal year.
/// </summary>
internal sealed class InvoiceRepository(
    IConnectionContext connectionContext,
    ITokenHelper tokenHelper,
    ITranslate translate
)
    : BaseFactorRepository(connectionContext, tokenHelper, translate), IInvoiceRepository
{
    /// <summary>
    /// A missing login becomes -1, and every query scoped by _fiscalYear then filters on
    /// SalMali = -1.
    /// </summary>
    private readonly short _fiscalYear = (tokenHelper.LoginInfo?.CurrentYear ?? -1).ToShort(-1);
    /// <summary>
    /// Used only in GetInstallmentsSql, where each translated label is placed inside an N'...'
    /// literal as the DebitTypeName text.
    /// </summary>
    private readonly ITranslate _translate = translate;

    /// <summary>
    /// Paged invoice list with tax columns. The WHERE starts with 1=1 so that each optional
    /// condition can be appended as "AND ...". Of the send states, only SuccessSend adds a filter:
    /// a TaxId longer than 10 characters and a document that is not canceled. A null fiscalYear
    /// leaves out the year condition, so every year is listed. The LEFT joins to sl_pardakhttypes
    /// and Anbar keep an invoice in the list even when it has no matching row.
    /// </summary>
    public async Task<ResultSet<InvoiceDto>> GetAll2(
        short? fiscalYear,
        SendStatus sendStatus,
        string? filter,
        string sort,
        int pageNo,
        string fields = "*")
    {
        // SumPrice adds the incoming and outgoing amounts. SumValueAdded is tax plus toll.
        var sql = @$"SELECT 
   FiscalYear = Fc.SalMali,
   Date = Fc.Fc_DateM,
   Time = Fc.FC_InsertTime,
   Serial = Fc.FC_Code,
   Number = Fc.FC_ID,
   CorrespondentCode = Fc.FC_Code_Tarafh,
   CorrespondentName = Fc.TH_FullNameFamil,
   CorrespondentDesc = Fc.CustomerDesc,
   CorrespondentNameWithDesc = 
       Fc.TH_FullNameFamil + 
       CASE 
           WHEN Fc.CustomerDesc <> Fc.TH_FullNameFamil THEN ' - ' + FC.CustomerDesc 
           ELSE '' 
       END,
   Correspondent2Code = Fc.Fc_Code_Tarafh2,
   Correspondent2Name = Fc.FC_NameTarafh2,
   ShoppingCenterCode = Fc.Code_SL_Centers,
   ShoppingCenterName = Fc.Fc_Namesl_center,
   MarketerCode = Fc.FC_BazarYab,
   MarketerName = Fc.FC_BazaryabName,
   DocumentTypeCode = Fc.FC_State,
   DocumentTypeName = Fc.FT_Name,
   DocumentTypeParentCode = FT_CodeMoadel,
   Summary = Fc.FC_Tozihat,
   ProductDeliveryAddress = Fc.FC_AddressTahvilKala,
   CurrencyTypeCode = Fc.CodeArz,
   CurrencyTypeName = Fc.NameArz,
   CurrencyRate = Fc.ZaribArz,
   ItemCount = Fc.CountRiz,
   SumPrice = Fc.Rz_Qty_Fi_In + Fc.Rz_Qty_Fi_Out,
   SumDiscount = Fc.SumTakhfifRiz,
   SumTax = Fc.SumMaliyatRiz,
   SumToll = Fc.SumAvarezRiz, 
   SumValueAdded = SumMaliyatRiz + SumAvarezRiz,
   SumNetPrice = Fc.TotalPrice,
   TaxPayersId = Fc.TaxId,
   TaxPayersTrackingId = Fc.TaxReferenceNumber,
   TaxPayersReferenceId = Fc.IrTaxId,
   TaxPayersTemplateCode = Fc.CodeTaxTmpl,
   TaxPayersTemplateName = 
       CASE 
           WHEN Fc.CodeTaxTmpl = 1 THEN N'فروش'
           WHEN Fc.CodeTaxTmpl = 2 THEN N'فروش ارزی'
           WHEN Fc.CodeTaxTmpl = 3 THEN N'صورتحساب طلا جواهر'
           WHEN Fc.CodeTaxTmpl = 4 THEN N'قرارداد پیمانکاری'
           WHEN Fc.CodeTaxTmpl = 5 THEN N'قبوض خدماتی'
           WHEN Fc.CodeTaxTmpl = 6 THEN N'بلیت هواپیما'
           WHEN Fc.CodeTaxTmpl = 7 THEN N'صادرات'
           ELSE ''
       END,
   TaxPayersTypeCode = Fc.CodeTaxType,
   TaxPayersTypeName =
       CASE 
           WHEN Fc.CodeTaxType = 1 THEN N'نوع 1'
           WHEN Fc.CodeTaxType = 2 THEN N'نوع 2'
           WHEN Fc.CodeTaxType = 3 THEN N'نوع 3'
           ELSE ''
       END
FROM V_An_SanadPrice Fc  
LEFT JOIN sl_pardakhttypes Pt ON Pt.Code = Fc.codenoepardakht
INNER JOIN Factor ON Factor.Code = Fc.FC_Code AND factor.SalMali = Fc.SalMali  
/* اگر AnbarCode هدر برای سند چندانباره نامعتبر باشد، INNER سند را از لیست مالیات حذف می‌کرد */
LEFT JOIN Anbar An ON An.Code= Fc.AnbarCode  
WHERE 1=1
" + (sendStatus != SendStatus.All && sendStatus == SendStatus.SuccessSend
             ? " AND Len(Fc.TaxId)>10  AND ISNULL(IsEbtal,0) = 0"
             : "") + @"
" + (fiscalYear.HasValue ? $"AND Fc.SalMali = {fiscalYear}" : "");

        // The query goes to the inherited GetAllAsync with the caller's filter, page number and
        // sort. The fields argument is not forwarded.
        return await GetAllAsync<InvoiceDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Both UNION ALL branches produce the same column list in the same order, which UNION ALL
    /// requires. tob maps IsHaghighi 1 to 1, 0 to 2, and any other value to that value plus 1, so 3
    /// gives 4. setm uses CodeMoadelTax pairs first (1 or 2 give 1, 3 or 4 give 2, 5 or 6 give 3).
    /// After that it compares the settled sum: with none it gives 2, with TotalPrice 1,000 and
    /// 1,200 settled it gives 1, and with 600 settled it gives 3. An empty serials list produces
    /// "IN ()", which SQL Server rejects.
    /// </summary>
    public async Task<IEnumerable<TaxHeader>> GetTaxPayersInvoiceHeaderAsync(IEnumerable<long> serials)
    {
        // Two branches joined by UNION ALL. Documents with FT_CodeMoadel other than 10 report
        // their own totals. Documents with FT_CodeMoadel 10 report amounts against the base
        // document reached through MinCodeMabna (the X apply). For example, a base of 1,000 and a
        // current SumMablagh of 400 give ins 4 and tprdis 600. A current SumMablagh of 1,000 makes
        // the difference 0, which gives ins 3 and tprdis 1,000.
        var sql = $@"SELECT indatim = dbo.UNIX_TIMESTAMP(Fc_DateM),
   indati2m = dbo.UNIX_TIMESTAMP(case when A.Fc_HasTaxArticle9=1 then getdate() else Fc_Date_Regm end),
   inty = ISNULL(CodeTaxType,1),
   DateM = Fc_DateM,
   RegDateM = Fc_Date_Regm,
   inno = FC_ID,
   irtaxid = IrTaxId,
   inp = CodeTaxTmpl,
   nti1= left(Fc_Tozihat,30),
   nti2= left(Fc_Tozihat,30),
   insr = Case When A.Fc_HasTaxArticle9=1 then 1 else 0 end,
   ins = 
       CASE 
           WHEN a.FT_CodeMoadel = 25 THEN 2
           WHEN a.FT_CodeMoadel IN (24,26,27,28,29) THEN 3
           ELSE 1
       END,
   tob = 
       CASE 
           WHEN T.IsHaghighi IN (1,0) THEN
               CASE WHEN t.IsHaghighi = 1 THEN 1 ELSE 2 END
           ELSE T.IsHaghighi + 1
       END,
    bid = t.CodeMelli,
    sbc = E.sbc,
    bpc = t.CodePosti,
    bbc = E.bbc,
    cdcn = E.cdcn,
    cdcdstr = E.cdcd,
    ft = ISNULL(E.ft,0),
    tins = E.tins,
    scln = E.scln,
    scc = E.scc,
    a.TH_Name,
    a.TH_Famil,
    crn = E.crn,
    billid = E.billid,
    todam = null,
    tinb = ISNULL(E.tinb,Th_CodeEgtesadi),
    bpn = CASE WHEN T.IsHaghighi=3 then T.CodeMelli ELSE E.bpn END,
    setm = 
       CASE 
           WHEN CodeMoadelTax IN (1,2) THEN 1 
           WHEN CodeMoadelTax in (3,4) THEN 2 
           WHEN CodeMoadelTax in (5,6) THEN 3 
           WHEN MablaghTrs IS NULL THEN 2 
           WHEN A.TotalPrice <= MablaghTrs THEN 1 
           ELSE 3 
       END,
    dpvb = CASE WHEN CodeMoadelTax IN (2,4,6) THEN 1 ELSE 2 END,
    tprdis = a.SumMablagh,
    tdis = a.SumTakhfifRiz,
    tvam = SumMaliyatRiz + a.SumAvarezRiz,
    insp = ((TotalPrice - (SumMaliyatRiz + a.SumAvarezRiz)) * ISNULL(A.ZaribArz,1))-ISNULL(MablaghTrs,0),
    tax17 = null,
    FC_Date = FC_DateF,
    FC_Time = Fc_InsertTime,
    InvoiceSerial = A.FC_Code
FROM V_An_SanadPrice A WITH(NOLOCK)
LEFT JOIN Sl_PardakhtTypes P On P.Code=A.CodeNoePardakht  
INNER JOIN TarafH t on t.code = a.FC_Code_Tarafh
LEFT JOIN Gn_FactorTaxInfo E ON E.SalMali = A.Fc_SalMali 
                            AND E.FCCode = A.FC_Code
OUTER APPLY (
       SELECT MablaghTrs = SUM(Mablagh) 
         FROM V_Factor_TasvehTrs     
        WHERE Factor_Salmali = {_fiscalYear}                 
          AND Factor_No = a.FC_Code
)S
WHERE A.FC_Code IN ({serials.Join(",")})
   AND A.Fc_SalMali = {_fiscalYear}
   AND A.FT_CodeMoadel<>10   
UNION ALL
SELECT indatim = dbo.UNIX_TIMESTAMP(Fc_DateM),
   indati2m = dbo.UNIX_TIMESTAMP(case when A.Fc_HasTaxArticle9=1 then getdate() else Fc_Date_Regm end),
   inty = ISNULL(CodeTaxType,1),
   DateM = Fc_DateM,
   RegDateM = Fc_Date_Regm,
   inno = FC_ID,
   irtaxid = IrTaxId,
   inp = CodeTaxTmpl,
   nti1= left(Fc_Tozihat,30),
   nti2= left(Fc_Tozihat,30),
   insr = Case When A.Fc_HasTaxArticle9=1 then 1 else 0 end,
   ins = 
       CASE
           WHEN X.SumMablagh-ISNULL(A.SumMablagh,0) = 0 THEN 3
           ELSE 4
       END,
   tob = 
       CASE 
           WHEN T.IsHaghighi IN (1,0) THEN
               CASE 
                   WHEN t.IsHaghighi = 1 THEN 1 
                   ELSE 2 
               END
           ELSE T.IsHaghighi + 1 
       END,
   bid = t.CodeMelli,
   sbc = E.sbc,
   bpc = t.CodePosti,
   bbc = E.bbc,
   cdcn = E.cdcn,
   cdcdstr = E.cdcd,
   ft = ISNULL(E.ft,0),
   tins = E.tins,
   scln = E.scln,
   scc = E.scc,
   a.TH_Name,
   a.TH_Famil,
   crn = E.crn,
   billid = E.billid,
   todam = null,
   tinb = ISNULL(E.tinb,Th_CodeEgtesadi),
   bpn = CASE WHEN T.IsHaghighi=3 then T.CodeMelli ELSE E.bpn END,
   setm = 
       CASE 
           WHEN CodeMoadelTax IN (1,2) THEN 1 
           WHEN CodeMoadelTax in (3,4) THEN 2 
           WHEN CodeMoadelTax in (5,6) THEN 3 
           WHEN S.MablaghTrs IS NULL THEN 2 
           WHEN A.TotalPrice <= S.MablaghTrs THEN 1 
           ELSE 3 
       END,
   dpvb = CASE WHEN CodeMoadelTax IN (2,4,6) THEN 1 ELSE 2 END,
   tprdis = 
       CASE 
           WHEN X.SumMablagh-ISNULL(A.SumMablagh,0) = 0 THEN X.SumMablagh 
           ELSE X.SumMablagh-ISNULL(A.SumMablagh,0) 
       END,
   tdis = 
       CASE 
           WHEN X.SumMablagh-ISNULL(A.SumMablagh,0) = 0 THEN X.SumTakhfifRiz 
           ELSE X.SumTakhfifRiz-ISNULL(A.SumTakhfifRiz,0) 
       END, 
   tvam = 
       CASE 
           WHEN X.SumMablagh-ISNULL(A.SumMablagh,0) = 0 THEN ISNULL(X.SumMaliyatRiz,0)+ISNULL(X.SumAvarezRiz,0) 
           ELSE ISNULL(X.SumMaliyatRiz,0)+ISNULL(X.SumAvarezRiz,0)-(ISNULL(A.SumMaliyatRiz,0)+ISNULL(A.SumAvarezRiz,0)) 
       END,
   insp=(X.SumMablagh - X.SumTakhfifRiz - a.TotalPrice - (ISNULL(A.SumMaliyatRiz,0)+ISNULL(A.SumAvarezRiz,0)))-(IsNull(S1.MablaghTrs,0)-IsNull(S.MablaghTrs,0)),
   tax17 = null,
   FC_Date = FC_DateF,
   FC_Time = Fc_InsertTime,
   InvoiceSerial = A.FC_Code
FROM V_An_SanadPrice A    
LEFT JOIN Sl_PardakhtTypes P On P.Code = A.CodeNoePardakht 
OUTER APPLY ( 
   SELECT MablaghTrs=SUM(Mablagh) 
   FROM V_Factor_TasvehTrs            		   	      
   WHERE Factor_Salmali = {_fiscalYear}		            
       AND Factor_No = A.FC_Code 
)S  
LEFT JOIN Gn_FactorTaxInfo E ON E.SalMali = A.Fc_SalMali 
                            AND E.FCCode = A.FC_Code 
INNER JOIN TarafH T ON T.Code = A.FC_Code_Tarafh     
OUTER APPLY (
   SELECT O.Factor_No, 
       SumMablagh = Sum(SumMablagh),                                               
       SumMaliyatRiz = Isnull(Sum(MablaghMaliyat),0),                                 
       SumAvarezRiz  = isnull(Sum(MablaghAvarez),0),                                  
       SumTakhfifRiz = Sum(Takhfif_Riz)                             
   FROM RizFactor O     
   INNER JOIN (
               SELECT SalMali,Factor_No From RizFactor Where Code=a.MinCodeMabna
               ) C ON C.Factor_No=O.Factor_No AND C.SalMali=O.SalMali
   GROUP BY O.Factor_No           
) X
OUTER APPLY (
       SELECT MablaghTrs=SUM(Mablagh)                                
       FROM V_Factor_TasvehTrs                                       
       WHERE Factor_Salmali = {_fiscalYear}  	                 
       AND Factor_No = X.Factor_No 
) S1
WHERE A.FC_Code IN ({serials.Join(",")})
   AND A.Fc_SalMali = {_fiscalYear}
   AND A.FT_CodeMoadel=10   ";

        // In the first branch, insp is the net amount before tax times the currency rate (1 when
        // null), minus settlements. For example, TotalPrice 1,100 with tax plus toll 100 and 300
        // settled gives 700. In the FT_CodeMoadel 10 branch, tdis and tvam follow tprdis: they
        // report either the full base value or the base minus the current value, so a base
        // discount of 50 and a current one of 20 give 30. nti1 and nti2 keep the first 30
        // characters of Fc_Tozihat. indati2m uses the current server time when Fc_HasTaxArticle9
        // is 1.
        return await _connectionContext.QueryAsync<TaxHeader>(sql);
    }

    /// <summary>
    /// A null isSettled returns settled and open installments together. true keeps rows whose
    /// remainder is exactly 0, and false keeps rows with a remainder above 0.
    /// </summary>
    public async Task<ResultSet<InstallmentDto>> GetAllInstallmentsAsync(
        long? serial = null, long? correspondentCode = null, bool? isSettled = null,
        string? fromTrackingDate = null, string? toTrackingDate = null,
        string? selectionCriteria = null,
        string? filter = null, string? sort = null, int pageNo = 0)
    {
        // The list and the footer both build their SQL with GetInstallmentsSql, so a footer total
        // covers the same rows the list shows for the same arguments.
        var sql = GetInstallmentsSql(serial, correspondentCode, fromTrackingDate, toTrackingDate,
            selectionCriteria, isSettled);

        // The caller's filter, sort and page are applied by the inherited GetAllAsync around the
        // installment query.
        return await GetAllAsync<InstallmentDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Same selection as GetAllInstallmentsAsync, without paging or sort. The actionFooter text and
    /// the filter go to the inherited GetActionFooterAsync, and the result can be null.
    /// </summary>
    public async Task<InstallmentActionDto?> GetAllInstallmentsActionAsync(string? actionFooter, long? serial,
        long? correspondentCode,
        bool? isSettled, string? fromTrackingDate, string? toTrackingDate,
        string? selectionCriteria = null, string? filter = null)
    {
        // The arguments are passed in the order GetInstallmentsSql declares them. isSettled comes
        // last there, not third as in this method's signature.
        var sql = GetInstallmentsSql(serial, correspondentCode, fromTrackingDate, toTrackingDate,
            selectionCriteria, isSettled);

        // The footer is computed over the same inner query the list uses.
        return await GetActionFooterAsync<InstallmentActionDto>(actionFooter, sql, filter);
    }

    /// <summary>
    /// Follows each debit article to the credit articles passed against it. Hs_ArtiklPassed links
    /// ArtiklBed to ArtiklBes, TblDetail gives the credit article's Sanad_No, and Trs_SanadS is
    /// matched on that document number and the same Salmali. A debit settled by two passes yields
    /// two rows.
    /// </summary>
    public async Task<IEnumerable<InstallmentTrsDto>> GetInstallmentTrsAsync(
        IEnumerable<long> debitAccArticleCodes)
    {
        // The codes are written into the IN list as numbers. An empty sequence produces "IN ()",
        // which SQL Server rejects.
        var sql = @"SELECT
   Amount = MablaghPass,
   TrsDocumentSerial = T3.Code,
   TrsDocumentNumber = T3.CodeAtfSanad,
   TrsDocumentDate = T3.DateM,
   AccDocumentNumber = T2.Sanad_No,
   FiscalYear = T3.Salmali
FROM Hs_ArtiklPassed T1
INNER JOIN TblDetail T2 ON T1.ArtiklBes = T2.Code
INNER JOIN Trs_SanadS T3 ON T3.CodeHs_Sanad = T2.Sanad_No AND T3.Salmali = T2.SalMali
WHERE ArtiklBed IN (" + debitAccArticleCodes.Join(",") + ")";

        // Amount is the MablaghPass of each pass, not the full debit.
        return await _connectionContext.QueryAsync<InstallmentTrsDto>(sql);
    }

    /// <summary>
    /// The inner query yields one row per TblDetail article of an invoice's accounting document.
    /// Amount is Badahkar unless that is 0, in which case it is Bastankar. DebitType is 1 when
    /// chkNo is set and 2 otherwise. The outer query adds RemainedAmount and the settle filter. An
    /// overpaid row, such as 5,000 with 6,000 passed, gives -1,000 and matches neither isSettle
    /// true nor false.
    /// </summary>
    private string GetInstallmentsSql(long? serial = null, long? correspondentCode = null,
        string? fromTrackingDate = null, string? toTrackingDate = null,
        string? selectionCriteria = null, bool? isSettle = null)
    {
        // RemainedAmount is Amount minus the sum of MablaghPass from Hs_ArtiklPassed for this
        // article. For example, 5,000 with 2,000 passed leaves 3,000.
        return $@"SELECT *, RemainedAmount = Amount - SettledAmount  
FROM (
   SELECT 
       Amount = CASE WHEN Badahkar = 0 THEN Bastankar ELSE Badahkar END,
       TrackingDateLocal = ActiveDate,
       TrackingDate = dbo.GetEngDate(ActiveDate),
	    TrackingCode = chkNo,
	    InvoiceSerial = T2.Code,
	    InvoiceDate = T2.DateM,
	    CorrespondentName = T3.FullNameFamil,
	    CorrespondentCode = T2.Code_TarafH,
	    CorrespondentDesc = T2.CustomerDesc,
	    AccArticleCode = T1.Code,
       AccDetailAccountCode = T1.Hasab_No,
       AccCostCenterAccountCode = T1.Mhazineh_NO,
       AccProjectAccountCode = T1.Project_No,
	    SettledAmount = ISNULL(T4.SettleAmount,0),
       SettlementTrsDocumentSerials,
       SettlementFiscalYear,
       FiscalYear = T2.SalMali,
       DocumentTypeCode = T2.State,
       DocumentTypeName = Ft.Name,
       DocumentTypeStateInOut = Ft.NoeeGardesh,
       DebitType = CASE WHEN chkNo IS NULL THEN 2 ELSE 1 END,
       DebitTypeName = CASE WHEN chkNo IS NULL THEN N'{_translate.GetValue("ثبت بدهی")}' ELSE N'{_translate.GetValue("ثبت اقساط")}' END,
       MarketerCode = T2.Bazaryab,
       MarketerName = ThMarketer.FullNameFamil
   FROM TblDetail T1
   INNER JOIN Factor T2 ON T2.CodeHsSanad = T1.Sanad_No 
                       AND T2.SalMali = T1.SalMali
   INNER JOIN TarafHV T3 ON T3.Code = T2.Code_TarafH
   INNER JOIN FactorTypes Ft ON Ft.Code = T2.State
   LEFT JOIN TarafHV ThMarketer ON ThMarketer.Code = T2.Bazaryab
   LEFT JOIN (
	    SELECT DISTINCT ArtiklBed,
		    SettleAmount = SUM(MablaghPass)
	    FROM Hs_ArtiklPassed H1
	    GROUP BY ArtiklBed
	) T4 ON T4.ArtiklBed = T1.Code
   LEFT JOIN (
	    SELECT DISTINCT ArtiklBed,
		    SettlementTrsDocumentSerials = (
			    SELECT DISTINCT CAST(S.Code AS VARCHAR) + CHAR(44)
			    FROM Trs_SanadS S
               INNER JOIN TblSanad T ON S.CodeHs_Sanad = T.Code AND S.Salmali = T.SalMali
               INNER JOIN TblDetail D ON D.Sanad_No = T.Code and D.SalMali = T.SalMali
			    WHERE D.Code IN (
			        SELECT ArtiklBes
					FROM Hs_ArtiklPassed
					WHERE ArtiklBed = H1.ArtiklBed
			    )
			    FOR XML PATH('')
			),
           SettlementFiscalYear = (
			    SELECT DISTINCT CAST(S.SalMali AS VARCHAR) + CHAR(44)
      			FROM TblDetail S
      			WHERE S.Code IN (
      		        SELECT ArtiklBes
      				FROM Hs_ArtiklPassed
      			    WHERE ArtiklBed = H1.ArtiklBed
      			)
      			FOR XML PATH('')
			)
	    FROM Hs_ArtiklPassed H1
	    GROUP BY ArtiklBed
	) T5 ON T5.ArtiklBed = T1.Code
   WHERE 1 = 1
       {(serial.HasValue ? $" AND T2.Code = {serial} " : "")} 
       {(correspondentCode.HasValue ? $" AND T2.Code_TarafH = {correspondentCode}" : "")}
       {(fromTrackingDate.IsNotEmpty() ? " AND ISNULL(ActiveDate,'') >= '" + fromTrackingDate?.Replace("'", "''") + "'" : "")}
       {(toTrackingDate.IsNotEmpty() ? " AND ISNULL(ActiveDate,'') <= '" + toTrackingDate?.Replace("'", "''") + "'" : "")}
       {(selectionCriteria.IsNotEmpty() ? "AND T1.Code IN (" + ToCodeList(selectionCriteria) + ")" : "")}
       AND NOT T1.ActiveDate IS NULL
       AND ISNULL(T1.ChkNo,'') NOT IN (SELECT CAST(Chk_No as varchar) FROM CHAK)
       AND ISNULL(T1.ChkNo,'') NOT IN (SELECT ISNULL(ChkNo,'') FROM HS_ChequeProps WHERE LEN(ISNULL(ChkNo,'')) > 0)
       AND T2.IsEbtal = 0
       AND Ft.NoeeGardesh = -1
) T
WHERE 1=1
{(isSettle.HasValue && isSettle.Value ? "AND (Amount - SettledAmount )=0" : "")}
{(isSettle.HasValue && isSettle.Value.Not() ? "AND (Amount - SettledAmount ) > 0" : "")}";
    }

    /// <summary>
    /// Numbers beyond the range of long throw OverflowException. Because every entry is parsed,
    /// only digits and commas reach the IN list.
    /// </summary>
    private static string ToCodeList(string? codes)
    {
        // Empty and blank entries are dropped and each remaining entry must parse as a long, so "
        // 3, ,5" becomes "3,5". A non-numeric entry throws FormatException.
        return string.Join(",", (codes ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(long.Parse));
    }

    /// <summary>
    /// am is abs(Qty), so return rows report positive quantities. adis is price minus discount, vam
    /// is toll plus tax, and tsstam is their sum. For example, 1,000 less 100 discount plus 90 tax
    /// gives 990. nw converts Weight by dividing by 1000, so 2,500 gives 2.5, and a zero or missing
    /// weight gives null. sstid prefers the property's TaxNum over the product's TaxId.
    /// </summary>
    public async Task<IEnumerable<TaxDetail>> GetTaxPayersInvoiceDetailAsync(long serial)
    {
        // fee is SumMablagh / Qty, rounded to 7 places. The cast to decimal(25,10) keeps the
        // fraction, so 10,000 / 3 gives 3333.3333333. A Qty of 0 raises a divide-by-zero error in
        // SQL Server.
        var sql = $@"SELECT sstid = ISNULL(P.TaxNum,K.TaxId),
   sstt = k.name,
   mu = U.TaxEquivalent,
   am = abs(Qty),
   cfee = null,
   fee = abs(Round(r.SumMablagh / Cast(r.Qty as decimal(25,10)),7)) ,
   cut = CASE WHEN cu.TaxEquivalentCode = 'IRR' THEN NULL ELSE cu.TaxEquivalentCode END,
   exr = CASE WHEN cu.TaxEquivalentCode = 'IRR' THEN NULL ELSE fc.ZaribArz END,
   prdis = R.SumMablagh,
   dis = R.Takhfif_Riz,
   adis = R.SumMablagh - ISNULL(R.Takhfif_Riz, 0),
   vra = dbo.Fn_GetProductTax(K.Code,Fc.FC_State,Fc.Fc_DateM,{_fiscalYear}),
   vam = ISNULL(R.MablaghAvarez,0) + ISNULL(R.MablaghMaliyat,0),
   odt = null,
   odr = null,
   odam = null,
   olt = null,
   olr = null,
   olam = null,
   consfee = null,
   spro = null,
   bros = null,
   tcpbs = null,
   cop = R.SumMablagh,
   vop = ISNULL(R.MablaghAvarez,0) + ISNULL(R.MablaghMaliyat,0),
   bsrn = null,
   tsstam = R.SumMablagh - ISNULL(R.Takhfif_Riz, 0) + ISNULL(R.MablaghAvarez,0) + ISNULL(R.MablaghMaliyat, 0),
   nw = CASE WHEN ISNULL(R.Weight,0) > 0 THEN ROUND(R.Weight / CAST(1000 as decimal(18,4)),9) ELSE null END
FROM RizFactor R WITH(NOLOCK)
LEFT JOIN An_PartProperty P On P.Code=r.CodePartProperty
INNER JOIN Kala K ON K.Code = r.Code_kala
INNER JOIN Kala_Unit U ON U.Code = K.Unit
INNER JOIN V_An_SanadPrice Fc ON Fc.FC_Code = R.Factor_No 
                             AND Fc.Fc_SalMali = R.SalMali
INNER JOIN HS_Arzha Cu ON Cu.Code = Fc.CodeArz
WHERE R.Factor_No = {serial}
   AND R.SalMali = {_fiscalYear}";

        // Rows are limited to this serial within the login's fiscal year, so the same serial in
        // another year returns nothing.
        return await _connectionContext.QueryAsync<TaxDetail>(sql);
    }

    /// <summary>
    /// vam, vop and tsstam are recomputed from the product tax rate instead of the stored tax. The
    /// formula is floor(rate × (SumMablagh − discount) / 100), so a rate of 10 on 1,000 less 100
    /// gives 90. fee prefers M's unit price and falls back to F's. Inside R, F is a RizFactor row,
    /// and outside R, F is the Factor of this serial. R's Factor_No and SalMali are fixed to serial
    /// and the login year, so that join always reaches the current invoice.
    /// </summary>
    public async Task<IEnumerable<TaxDetail>> GetTaxPayersReturnedInvoiceDetailAsync(long serial)
    {
        // R pairs each row F with the row M that names it in CodeRizMabna, and subtracts M's
        // amounts from F's. X finds the base invoice behind the rows of this serial. Only rows
        // with QtyReMain above zero are returned.
        var sql = @$"SELECT sstid = ISNULL(P.TaxNum,K.TaxId),
   sstt = k.name,
   mu = U.TaxEquivalent,
   am = abs(R.QtyReMain),
   cfee = null,
   fee = abs(R.fee),
   cut = CASE WHEN c.TaxEquivalentCode = 'IRR' THEN NULL ELSE c.TaxEquivalentCode END,
   exr = CASE WHEN c.TaxEquivalentCode = 'IRR' THEN NULL ELSE r.Zarib_Arz END,
   prdis = SumMablagh,
   dis = Takhfif_Riz,
   adis = SumMablagh - ISNULL(Takhfif_Riz, 0),
   vra = dbo.Fn_GetProductTax(K.Code,F.State,F.DateM,F.salmali),        
   vam = floor((dbo.Fn_GetProductTax(K.Code,F.State,F.DateM,f.salmali)*(SumMablagh - ISNULL(Takhfif_Riz,0)))/100),  
   odt = null,
   odr = null,
   odam = null,
   olt = null,
   olr = null,
   olam = null,
   consfee = null,
   spro = null,
   bros = null,
   tcpbs = null,
   cop = SumMablagh,
   vop = floor((dbo.Fn_GetProductTax(K.Code,F.State,F.DateM,f.salmali)*SumMablagh)/100),
   bsrn = null,
   tsstam = R.SumMablagh - ISNULL(R.Takhfif_Riz, 0) + FLOOR((dbo.Fn_GetProductTax(K.Code,F.State,F.DateM,f.salmali)*(SumMablagh - IsNull(Takhfif_Riz, 0)))/100),  
   nw = r.Weight
FROM (
   SELECT 
       QtyReMain=Abs(F.QtyReMain), 
       fee= ISNULL(Round(M.SumMablagh / Cast(M.Qty as decimal(25,10)),9),Round(F.SumMablagh/Cast(F.Qty as decimal(25,10)),9)),
       SumMablagh=F.SumMablagh-IsNull(M.SumMablagh,0), 
       Zarib_Arz=IsNull(F.Zarib_Arz,M.Zarib_Arz), 
       F.CodeArz, 
       M.CodePartProperty, 
       Factor_No={serial}, 
       SalMali={_fiscalYear},
       Takhfif_Riz=F.Takhfif_Riz-IsNull(M.Takhfif_Riz,0), 
       MablaghAvarez=F.MablaghAvarez-IsNull(M.MablaghAvarez ,0),               
       F.Code_kala, 
       Code_Unit=IsNull(M.Code_Unit,F.Code_Unit), 
       Weight=IsNull(M.Weight,F.Weight),        			  
       MablaghMaliyat=F.MablaghMaliyat-ISNULL(M.MablaghMaliyat,0) 	     
   FROM RizFactor F    	   
   LEFT JOIN RizFactor M ON F.Code=M.CodeRizMabna   
   Outer Apply (
       SELECT DISTINCT SalMali,Factor_No FROM RizFactor 
       WHERE Code IN 
                   (
                   SELECT CodeRizMabna FROM RizFactor Where Factor_No={serial} AND SalMali={_fiscalYear}  
                   )
   ) X
   WHERE 
       (M.Factor_No = {serial} OR F.Factor_No = X.Factor_No )
       AND F.SalMali = ISNULL(X.SalMali,{_fiscalYear})
) R  
LEFT JOIN HS_Arzha C On c.Code = r.CodeArz  
LEFT JOIN An_PartProperty P On P.Code = r.CodePartProperty  
INNER JOIN Factor F On f.Code = r.Factor_No and f.SalMali=r.SalMali  
INNER JOIN Kala K ON K.Code = r.Code_kala  
INNER JOIN Kala_Unit U ON U.Code = IsNull(r.Code_Unit,k.unit)  
WHERE R.QtyReMain>0 ";

        // The unit comes from the row's Code_Unit when set and from the product's own unit
        // otherwise. The currency and property joins are LEFT joins, so missing entries leave
        // those columns null.
        return await _connectionContext.QueryAsync<TaxDetail>(sql);
    }

    public async Task<IEnumerable<TaxPayment>> GetTaxPayersInvoicePaymentsAsync(long serial)
    {
        // Only settlement rows with Trs_Type 1 are reported, and pdt is always 0.
        var sql = $@"SELECT iinn = TerminalID,
   acn = SerialNo,
   trmn = ServerIP,
   trn = Code_Paygri,
   pcn = null,
   pid = null,
   pdt = 0
FROM V_Factor_TasvehTrs WITH(NOLOCK)
WHERE Factor_Salmali = {_fiscalYear} 
   AND Trs_Type = 1 
   AND Factor_No = {serial}";

        // Settlements are read for the login's fiscal year, so an invoice of another year returns
        // no payments.
        return await _connectionContext.QueryAsync<TaxPayment>(sql);
    }

    /// <summary>
    /// The date bounds compare only the date part of Fc_DateM and are inclusive. isCertained is
    /// written as an integer through ToInt(-1). A null sendState adds no send condition. The
    /// controlled filter applies only when onlyIsControled is true, and false behaves like null.
    /// </summary>
    public async Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceAsync(DateTime? fromDate,
        DateTime? toDate,
        bool? onlyIsControled = null,
        bool? isCertained = null, InvoiceSendState? sendState = null)
    {
        // Documents with FT_CodeMoadel 24 are included even when canceled. The length test below
        // treats status words such as 'Pending' as not yet registered.
        var sql = @$"SELECT Serial = Fc_Code,
   IsCertained = Fc_Gatee,
   Date = Fc_DateM,
   Time = Fc_InsertTime,
   HasTaxArticle9 = Fc_HasTaxArticle9,
   TaxPayersTrackingId = F.TaxReferenceNumber
FROM V_An_SanadPrice F  
INNER JOIN Factor F2 ON F.Fc_Code = F2.Code AND F.Fc_SalMali = F2.SalMali
WHERE Fc_SalMali = {_fiscalYear}
   AND FT_CodeMoadel in (1,10,24,25,26,27,28,29)  
   AND (Fc_IsEbtal=0 OR FT_CodeMoadel=24) 
   AND LEN(IsNull(F.TaxId,Space(0))) < 10 
   {(fromDate.HasValue ? "AND cast(Fc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND cast(Fc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
   {(isCertained.HasValue ? $"AND Fc_Gatee = {isCertained.ToInt(-1)}" : "")}
   {(sendState == InvoiceSendState.Sent ? "AND F.TaxReferenceNumber IS NOT NULL" : "")}
   {(sendState == InvoiceSendState.NotSent ? "AND F.TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(F.TaxId,Space(0)) = 'Pending'" : "")}
   {(onlyIsControled.HasValue && onlyIsControled.Value ? "AND ISNULL(F2.TaxPayersIsControled,0) = 1" : "")}
   ";

        // Each row gives serial, certification flag, date, time, article 9 flag and tracking
        // number.
        return await _connectionContext.QueryAsync<SerialCertainedDto>(sql);
    }

    /// <summary>
    /// Reads Gn_TaxFactor instead of Factor. It has no fiscal year condition and no certification
    /// test, and IsCertained is always true. Date bounds are inclusive and compare the converted
    /// first 10 characters of DateFactor. A null sendState adds no send condition.
    /// </summary>
    public async Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceXlsAsync(DateTime? fromDate,
        DateTime? toDate,
        bool? isCertained = null, InvoiceSendState? sendState = null)
    {
        // DateFactor holds a local date in its first 10 characters and a time in characters 11 to
        // 18. The two parts are joined and converted to datetime.
        var sql = @$"SELECT Serial = IdFactor,
   IsCertained = cast(1 as bit),
   Date = cast(dbo.GetEngDate(Left(f.DateFactor,10))+Space(0)+substring(f.DateFactor,11,8) as datetime),
   Time = substring(f.DateFactor,11,8),
   TaxPayersTrackingId = TaxReferenceNumber
FROM Gn_TaxFactor F  
WHERE 1=1 
   {(fromDate.HasValue ? "AND dbo.GetEngDate(Left(f.DateFactor,10)) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND dbo.GetEngDate(Left(f.DateFactor,10)) <= " + toDate.GetSystemDateToSql() : "")}
   {(sendState == InvoiceSendState.Sent ? "AND TaxReferenceNumber IS NOT NULL" : "")}
   {(sendState == InvoiceSendState.NotSent ? "AND TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(TaxId,Space(0)) = 'Pending'" : "")}";

        // Rows follow the SerialCertainedDto shape of GetTaxPayersUnRegisteredInvoiceAsync, but
        // HasTaxArticle9 is not selected.
        return await _connectionContext.QueryAsync<SerialCertainedDto>(sql);
    }

    public async Task InsertTaxPayersErrorAsync(long number, string errorDescription)
    {
        // Stamped with the login's fiscal year. The error text goes in as a parameter because it
        // can hold any characters.
        var sql = $@"INSERT INTO TaxError (
   SalMali,
   FactorSerial,
   ErrorMessage)
VALUES (
   {_fiscalYear},
   {number},
   @ErrorDescription
)   ";

        // Only the message is a parameter. The year and serial are written into the text as
        // numbers.
        await _connectionContext.ExecuteAsync(sql, new { ErrorDescription = errorDescription });
    }

    public async Task UpdateTaxPayersTrackingIdAsync(long number, string? taxPayersTrackingId, string? taxId)
    {
        // The row is matched on Fc.CodeUser, not Fc.Code. The supplied taxId goes into TmpTaxId
        // and TaxId is set to null.
        var sql = $@"UPDATE Fc SET
   TaxReferenceNumber = @TaxPayersTrackingId,
   TmpTaxId = @TaxId,
   TaxId = null
FROM Factor Fc
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
WHERE Fc.CodeUser = {number}
   AND SalMali = {_fiscalYear}
   AND Ft.CodeMoadel IN(1,10,24,25,26,27,28,29) ";

        // Both values are parameters, so a null argument stores NULL. Every Factor row of that
        // year with this CodeUser and one of the listed type codes is updated.
        await _connectionContext.ExecuteAsync(sql,
            new { TaxPayersTrackingId = taxPayersTrackingId, TaxId = taxId });
    }

    public Task UpdateTaxPayersIdAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Fc_Gatee must be 1. With Sent, a TaxId of 'Failed' is excluded. A null serials list adds no
    /// serial condition, while an empty one produces "IN ()". LastSentInvoiceDateLocal counts any
    /// set TaxId other than 'Error', so 'Pending' invoices count too.
    /// </summary>
    public async Task<TaxPayersInvoicesSummaryDto?> GetTaxPayersUnRegisteredInfoAsync(InvoiceSendState sendState,
        DateTime? toDate = null, bool? onlyIsControled = null, IEnumerable<long>? serials = null)
    {
        // A query with aggregates and no GROUP BY always returns one row. With no matching
        // invoices, every column, including InvoiceCount, is null rather than 0.
        var sql = $@"SELECT LastInvoiceDateLocal=Max(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN Fc_DateF END),
   LastSentInvoiceDateLocal=MAX(CASE WHEN F.TaxId IS NOT NULL AND F.TaxId != 'Error' THEN Fc_DateF END),
   InvoiceCount=SUM(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN 1 END),
   SumPrice= SUM(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN F.SumMablagh END),
   SumDiscount=SUM(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN F.SumTakhfifRiz END),
   SumValueAdded=SUM(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN F.SumMaliyatRiz+F.SumAvarezRiz END),
   SumNetPrice=SUM(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN F.TotalPrice END)
FROM V_An_SanadPrice F  
INNER JOIN Factor F2 ON F.Fc_Code = F2.Code AND F.Fc_SalMali = F2.SalMali
WHERE Fc_SalMali={_fiscalYear}  
   AND FT_CodeMoadel in (1,10,24,25,26,27,28,29) 
   AND (Fc_IsEbtal=0 OR FT_CodeMoadel=24) 
   AND Fc_Gatee=1 
   AND LEN(ISNULL(F.TaxId,Space(0))) < 10
   {(toDate.HasValue ? "AND CAST(Fc_DateM as date) <=" + toDate.GetSystemDateToSql() : "")}
   {(sendState == InvoiceSendState.NotSent ? "AND F.TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Sent ? "AND F.TaxReferenceNumber IS NOT NULL AND ISNULL(F.TaxId,Space(0)) NOT IN ('Failed')" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(F.TaxId,Space(0)) = 'Pending'" : "")}
   {(serials != null ? "AND Fc_Code IN (" + serials.Join(",") + ")" : "")}
   {(onlyIsControled.HasValue && onlyIsControled.Value ? "AND ISNULL(F2.TaxPayersIsControled,0) = 1" : "")}";

        // The single aggregate row maps onto the summary DTO.
        return await _connectionContext.QueryFirstOrDefaultAsync<TaxPayersInvoicesSummaryDto>(sql);
    }

    /// <summary>
    /// Counts Factor rows of the given year without locking and reports whether there is at least
    /// one.
    /// </summary>
    public async Task<bool> HasLinkFiscalYearAsync(short fiscalYearCode)
    {
        var sql = $"SELECT COUNT(*) FROM Factor WITH(NOLOCK) WHERE SalMali = {fiscalYearCode}";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);
        return result > 0;
    }

    /// <summary>
    /// Same test as HasLinkFiscalYearAsync, applied to Code_SL_Centers.
    /// </summary>
    public async Task<bool> HasLinkShoppingCenterAsync(short shoppingCenterCode)
    {
        var sql = $"SELECT COUNT(*) FROM Factor WITH(NOLOCK) WHERE Code_SL_Centers = {shoppingCenterCode}";
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);
        return result > 0;
    }

    /// <summary>
    /// Only error rows whose invoice exists in Factor for the same year are considered. The
    /// earliest datef is read back as a string.
    /// </summary>
    public async Task<string?> GetMinDateTaxPayersError(long fiscalYear)
    {
        // The year condition sits in the join, and MIN ignores nulls. No matching rows give null.
        var sql = $@"SELECT MIN(datef) 
  FROM TaxError T
 INNER JOIN Factor C WITH(NOLOCK) ON C.Code = T.FactorSerial 
                                 AND C.SalMali = T.SalMali 
                                 AND T.salmali={fiscalYear}";
        // MIN over no rows yields NULL, which reaches the caller as null.
        return await _connectionContext.ExecuteScalarAsync<string?>(sql);
    }

    /// <summary>
    /// Fc_Gatee must be 1. The answer is the latest Fc_DateF as a string, or null when nothing
    /// matches.
    /// </summary>
    public async Task<string?> GetTaxPayersValidLastInvoiceDate(long fiscalYear, bool isSent)
    {
        // isSent chooses between invoices that have a TaxReferenceNumber and those that have none.
        // Both groups still need a TaxId shorter than 10 characters.
        var sql = $@"SELECT MAX(Fc_DateF)  
  FROM V_An_SanadPrice F WITH(NOLOCK)   
 WHERE Fc_SalMali={fiscalYear}
   AND FT_CodeMoadel in (1,10,24,25,26,27,28,29) 
   And Fc_Gatee=1 
   AND LEN(ISNULL(TaxId,Space(0)))<10  
   {(isSent ? " AND TaxReferenceNumber IS NOT NULL" : " AND TaxReferenceNumber IS NULL")}";

        return await _connectionContext.ExecuteScalarAsync<string?>(sql);
    }

    public async Task InsertTaxPayersError(long fiscalYear, long invoiceSerial, string errorMessage)
    {
        // Unlike InsertTaxPayersErrorAsync, this overload takes the year from the caller and
        // writes an empty ReferenceNumber and ErrorCode 1.
        var sql = $@"INSERT INTO TaxError 
           (SalMali
           ,FactorSerial
           ,ReferenceNumber
           ,ErrorMessage
           ,ErrorCode )
     VALUES
           ({fiscalYear}
           ,{invoiceSerial}
           ,''
           ,@ErrorMessage
           ,1)";

        // ErrorCode is always 1 and ReferenceNumber is an empty string, not NULL.
        await _connectionContext.ExecuteAsync(sql, new { ErrorMessage = errorMessage });
    }

    /// <summary>
    /// Removes every error row of the invoice in that year, not only the latest one.
    /// </summary>
    public async Task DeleteTaxPayersError(long fiscalYear, long invoiceSerial)
    {
        // Both values are numbers written into the text.
        var sql = $@"DELETE FROM TaxError WHERE FactorSerial={invoiceSerial} AND SalMali = {fiscalYear}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<IEnumerable<InvoiceDetailedDto>> GetAll(long fiscalYear,
        SendStatus sendStatus, ErrorStatus errorStatus, bool isTaxPayersControled,
        string? filter, string sort, int pageNo, string fields = "*")
    {
        // TaxId length is the status test: longer than 10 characters counts as a registered id,
        // and shorter than 10 covers null and status words such as 'Pending'. An id of exactly ten
        // characters matches neither group.
        var sql = GetSql(@"   AND Fc_Gatee=1 
   AND FT_CodeMoadel IN (1,10,24,25,26,27,28,29) 
   AND SumMablagh > 0" + sendStatus switch
        {
            SendStatus.NotSend => " AND Fc.TaxReferenceNumber IS NULL AND Len(IsNull(Fc.TaxId,Space(0)))<10 And Fc_IsEbtal<>1 ",
            SendStatus.FailedSend => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 And Fc.TaxReferenceNumber IS NOT Null",
            SendStatus.SuccessSend => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 And Fc_IsEbtal<>1",
            SendStatus.SuccessCorrected => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 AND Ft_CodeMoadel=25 ",
            SendStatus.FailedCorrected => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 AND Ft_CodeMoadel=25 ",
            SendStatus.SuccessCanceled => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 AND (Ft_CodeMoadel IN (24,26,27,28,29) OR IsEbtal = 1) ",
            SendStatus.FailedCanceled => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 AND Ft_CodeMoadel IN (24,26,27,28,29) ",
            _ => string.Empty
        } + errorStatus switch
        {
            ErrorStatus.Failed => " AND Fc_Code IN (SELECT FactorSerial From TaxError WHERE SalMali=@fiscalYear)",
            ErrorStatus.Success => " AND Fc_Code NOT IN (SELECT FactorSerial From TaxError WHERE SalMali=@fiscalYear)",
            _ => string.Empty
        });

        // The controlled condition joins the raw WHERE before GetSqlPaging receives the text.
        if (isTaxPayersControled)
            sql += " AND ISNULL(TaxPayersIsControled,0) = 1";

        // The filter, page, sort and fields, together with 100, go to the inherited GetSqlPaging,
        // which receives the finished query text.
        sql = GetSqlPaging(sql, filter, pageNo, sort, fields, 100);

        // One anonymous parameter supplies @fiscalYear everywhere it appears: the WHERE and
        // settlement apply in GetSql, and the TaxError subqueries of errorStatus.
        return await _connectionContext
            .QueryAsync<InvoiceDetailedDto>(sql, new { fiscalYear });
    }

    /// <summary>
    /// Reads V_An_Sanad rather than V_An_SanadPrice. There is no certification or cancel test, so
    /// uncertified and canceled invoices are returned as well.
    /// </summary>
    public async Task<IEnumerable<InvoiceHeader1Dto>> GetInvoiceHeaderByDate(long fiscalYear)
    {
        // Only types 1 and 10 that have not received a TaxReferenceNumber are returned.
        var sql =
            $@"SELECT CorrespondentNationalCode = T.CodeMelli
      ,NetPrice = F.KhalesSanad
      ,Tax = F.Rz_MablaghMaliyat
      ,Toll = F.Rz_MablaghAvarez
      ,Date = Fc_DateM
      ,Serial = Fc_Code
      ,TaxPayersInvoiceType = CodeTaxType
      ,TaxPayersInvoiceTemplate = CodeTaxTmpl
From V_An_Sanad F
INNER JOIN TarafH t on t.code = F.FC_Code_Tarafh
WHERE Fc_SalMali = @FiscalYear
  AND TaxReferenceNumber IS NULL
  AND FT_CodeMoadel in (1,10)";
        // The value is sent as a parameter and not written into the text.
        return await _connectionContext.QueryAsync<InvoiceHeader1Dto>(sql, new { fiscalYear });
    }

    public async Task<bool> IsSendToTaxPayersAsync(long invoiceSerial, short fiscalYear)
    {
        // An invoice counts as sent once it has a TaxReferenceNumber, whatever its TaxId holds.
        var sql = $@"SELECT COUNT(*) 
  FROM Factor
 WHERE SalMali = {fiscalYear}
   AND Code = {invoiceSerial}
   AND TaxReferenceNumber IS NOT NULL";
        // COUNT(*) > 0 turns zero or more matches into a bool.
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// The existence check and the write are two separate calls.
    /// </summary>
    public async Task UpdateTaxInfoAsync(TaxInfo entity)
    {
        // Updates when a Gn_FactorTaxInfo row exists for this serial and year; otherwise inserts
        // one.
        var exists = await GetTaxInfoAsync(entity.InvoiceSerial, entity.FiscalYear);
        // A null result from GetTaxInfoAsync means no row for this serial and year.
        if (exists is not null)
        {
            // Sets the same eleven data columns the INSERT writes. Tob and Tinb, which
            // GetTaxInfoAsync reads back, are written by neither statement.
            var sql = @"   UPDATE Gn_FactorTaxInfo 
      SET Tins = @Tins
         ,ft = @Ft
         ,bpn = @Bpn
         ,scln = @Scln
         ,scc = @Scc
         ,crn = @Crn
         ,billid = @Billid
         ,sbc = @Sbc
         ,bbc = @Bbc
         ,cdcn = @Cdcn
         ,cdcd = @Cdcd
    WHERE FCCode = @InvoiceSerial
      AND SalMali = @FiscalYear";

            // DynamicParameters built from the entity exposes its properties as named parameters,
            // including InvoiceSerial and FiscalYear for the WHERE.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));

            // Returning here keeps the INSERT from running after a successful UPDATE.
            return;
        }

        // Runs only when no row exists, and creates one keyed by FiscalYear and InvoiceSerial.
        await InsertTaxInfoAsync(entity);
    }

    public async Task DeleteTaxInfoBySerialAsync(IEnumerable<long> serials)
    {
        // Deletes only within the login's fiscal year.
        var sql = $"DELETE Gn_FactorTaxInfo WHERE FCCode IN ({serials.Join(",")}) AND SalMali = {_fiscalYear}";
        // An empty serials list produces "IN ()", which SQL Server rejects.
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task UpdateTaxTypeAndTemplateAsync(IEnumerable<long> invoiceSerials, short fiscalYear, int taxType,
        int taxTemplate, bool? hasTax9)
    {
        // hasTax9 null or false both store 0.
        var sql = $@"UPDATE Factor 
   SET CodeTaxType={taxType}
      ,CodeTaxTmpl={taxTemplate}
      ,HasTaxArticle9={(hasTax9 == true ? "1" : "0")}
 WHERE SalMali={fiscalYear} 
   AND Code IN({invoiceSerials.Join(",")})";
        // The values and serials are written into the text. An empty invoiceSerials produces
        // "IN()".
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Sets the tax type and template of the invoices of the fiscal year, leaving their article 9
    /// flag as it is.
    /// </summary>
    public async Task UpdateTaxTypeAndTemplateAsync(IEnumerable<long> invoiceSerials, short fiscalYear, int taxType, int taxTemplate)
    {
        // Dapper expands the enumerable bound to @InvoiceSerials into a parameter list, so the
        // serials never enter the SQL text.
        const string sql = @"UPDATE Factor 
   SET CodeTaxType = @TaxType
      ,CodeTaxTmpl = @TaxTemplate
 WHERE SalMali = @FiscalYear 
   AND Code IN @InvoiceSerials";
        // HasTaxArticle9 is not in the SET list, so the existing article 9 flag is kept.
        await _connectionContext.ExecuteAsync(sql, new { TaxType = taxType, TaxTemplate = taxTemplate, FiscalYear = fiscalYear, InvoiceSerials = invoiceSerials });
    }

    public async Task UpdateTaxIdAsync(long fiscalYear, long invoiceSerial, string? taxId, string? referencedTaxId)
    {
        // With an empty taxId, a second statement in the same batch also clears
        // TaxReferenceNumber.
        var sql = $@"UPDATE Factor 
   SET TaxId = @TaxId
      ,IrTaxId = @ReferencedTaxId
 WHERE Code = {invoiceSerial} 
   AND SalMali = {fiscalYear}";

        // The appended statement only resets TaxReferenceNumber. The first statement has already
        // written the empty taxId.
        if (taxId.IsEmpty())
            sql += $@"UPDATE Factor SET TaxReferenceNumber = NULL 
WHERE Code = {invoiceSerial} 
   AND SalMali = {fiscalYear}";

        // A null or empty taxId and the referenced id are both written through parameters.
        await _connectionContext.ExecuteAsync(sql, new { TaxId = taxId, ReferencedTaxId = referencedTaxId });
    }

    /// <summary>
    /// The Factor reset is limited to the given year. The Gn_TaxFactor reset has no year condition.
    /// An invoice is reset when its TaxId is 'error', 'failed' or contains 'found', or when its
    /// serial appears in TaxError for any year.
    /// </summary>
    public async Task ClearTaxPayersErrorsAsync(long fiscalYear)
    {
        // The resets run before DeleteTaxPayersErrorLogAsync. That call removes TaxError rows for
        // invoices whose TaxId is null, which now includes the ones reset here.
        var sql = $@"UPDATE F 
   SET TaxReferenceNumber = NULL
      ,TaxId = NULL 
  FROM Factor F 
 WHERE SalMali={fiscalYear}
   AND (TaxId='error' OR TaxId='failed' OR TaxId like '%found%' OR F.Code IN (SELECT FactorSerial FROM TaxError)) 
UPDATE F 
   SET TaxReferenceNumber = NULL
      ,TaxId = NULL 
  FROM Gn_TaxFactor F 
 WHERE (TaxId='error' OR TaxId='failed' OR TaxId like '%found%' OR F.IdFactor IN (SELECT FactorSerial FROM TaxError)) ";
        // Both UPDATE statements run in one batch, before the log cleanup.
        await _connectionContext.ExecuteAsync(sql);

        // Must follow the UPDATE batch. Run earlier, it would keep error rows for invoices that
        // are only reset above.
        await DeleteTaxPayersErrorLogAsync();
    }

    /// <summary>
    /// Reads the stored Gn_FactorTaxInfo row for one invoice and year. UpdateTaxInfoAsync uses it
    /// to choose between UPDATE and INSERT.
    /// </summary>
    public async Task<TaxInfoDto?> GetTaxInfoAsync(long invoiceSerial, short fiscalYear)
    {
        var sql = $@"SELECT InvoiceSerial = FCCode
      ,FiscalYear= SalMali
      ,Tins
      ,Ft
      ,Tob
      ,Tinb
      ,Bpn
      ,Scln
      ,Scc
      ,Crn
      ,Billid
      ,Sbc
      ,Bbc
      ,Cdcn
      ,Cdcd
  FROM Gn_FactorTaxInfo
 WHERE FCCode = {invoiceSerial}
   AND SalMali = {fiscalYear}";

        // No matching row gives null.
        return await _connectionContext.QueryFirstOrDefaultAsync<TaxInfoDto>(sql);
    }

    public async Task<decimal> GetSumAmountAsync(DateTime fromDate, DateTime toDate)
    {
        // Both date bounds are inclusive, and only document types with CodeMoadel 1 are summed.
        var sql = @"SELECT SUM(SumMablagh)
FROM   RizFactor Rz 
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali 
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State
WHERE Ty.CodeMoadel = 1
AND Fc.DateM >= @FromDate
AND Fc.DateM <= @ToDate";
        // There is no fiscal year condition, so a date range that crosses years sums rows from
        // each of them.
        return await _connectionContext.ExecuteScalarAsync<decimal>(sql, new { FromDate = fromDate, ToDate = toDate });
    }

    /// <summary>
    /// Returns the invoice's stored TaxId, or null when the row or the value is missing.
    /// </summary>
    public async Task<string?> GetTaxPayersIdAsync(long invoiceSerial, short fiscalYear)
    {
        var sql = $@"SELECT TaxId FROM Factor WHERE Code = {invoiceSerial} AND SalMali = {fiscalYear}";

        return await _connectionContext.ExecuteScalarAsync<string?>(sql);
    }


    private string GetSql(string filter)
    {
        // The Rz subquery is an INNER JOIN, so invoices without rows in V_An_RizSanadMandeh are
        // not listed.
        return @"SELECT FactorSerial = Fc.FC_Code
      ,FactorNumber = Fc.FC_ID
      ,FactorDatePersian = Fc.FC_DateF
      ,FactorDate = Fc.Fc_DateM
      ,FactorTime = Fc.FC_InsertTime
      ,[Year] = Fc.SalMali
      ,CurrencyCode = Fc.CodeArz
      ,CurrencyRate = Fc.ZaribArz
      ,CurrencyName = Fc.NameArz
      ,CurrencyDecimalCount = Fc.DecimalCount
      ,IsBaseCurrency = Fc.IsBase_currency
      ,AccDocumentCode = Fc.Fc_CodeHsSanad
      ,StoreCode = CASE WHEN ISNULL(Rz.StoreCount,0) > 1 THEN -2 ELSE Rz.RZ_Code_Anbar END
      /* تک‌انباره: نام انبار واقعی؛ چندانباره: برچسب تا MIN گمراه‌کننده نباشد */
      ,StoreName = CASE WHEN ISNULL(Rz.StoreCount,0) > 1 THEN N'چندانباره' ELSE An.Name END
      ,DeviceName = Fc.registrationSystem
      ,CountDetail = Fc.CountRiz
      ,SumTaxDetail = Fc.SumMaliyatRiz
      ,SumTollDetail = Fc.SumAvarezRiz 
      ,SumValueAdded = SumMaliyatRiz + SumAvarezRiz
      ,SumDiscountDetail = Fc.SumTakhfifRiz
      ,SumPriceIn = Fc.Rz_Qty_Fi_In
      ,SumPriceOut = Fc.Rz_Qty_Fi_Out
      ,SumPriceInOut = Fc.Rz_Qty_Fi_In + Fc.Rz_Qty_Fi_Out
      ,TotalPrice = Fc.TotalPrice
      ,TotalPriceIn = Fc.TotalPriceIn
      ,TotalPriceOut = Fc.TotalPriceOut
      ,CustomerName = Fc.TH_FullNameFamil
      ,CustomerCode = Fc.FC_Code_Tarafh
      ,CustomerTypeName = Fc.Th_Noetarafh_Name
      ,CustomerDesc = Fc.CustomerDesc
      ,CustomerMobile = Fc.Th_MobileNo
      ,CustomerEmail = Fc.Th_Email
      ,CustomerAddress = Fc.Th_Address
      ,CustomerNameWithDesc = Fc.TH_FullNameFamil + 
                              CASE 
                                 WHEN Fc.CustomerDesc <> Fc.TH_FullNameFamil THEN ' - ' + FC.CustomerDesc 
                                 ELSE '' 
                              END
      ,Customer2Code = Fc.Fc_Code_Tarafh2
      ,Customer2Name = Fc.FC_NameTarafh2
      ,CustomerMoainCode = Fc.TH_Moain_No
      ,CustomerTafsilCode = Fc.TH_Hesab_No
      ,CustomerNationalCode = Fc.Th_CodeMelli
      ,MarketerCode = Fc.FC_BazarYab
      ,MarketerName = Fc.FC_BazaryabName
      ,PosSystemCode = Fc.CodePosSystem
      ,IsCertain = Fc.FC_Gatee
      ,ShoppingCenterCode = Fc.Code_SL_Centers
      ,ShoppingCenterName = Fc.Fc_Namesl_center
      ,Summery = Fc.FC_Tozihat
      ,ProductDeliveryAddress = Fc.FC_AddressTahvilKala
      ,FactorDeliveryAddress = Fc.FC_AddressTahvilFactor
      ,FactorRegDate = Fc.Fc_date_regm
      ,FactorRegDateLocal = Fc.FC_Date_Reg
      ,FactorEditDate = Fc.Fc_Date_EditM
      ,FactorEditDateLocal = Fc.FC_Date_Edit
      ,FactorEditTime = Fc.Fc_EditTime
      ,BranchCode = Fc.CodeOwnerShobeh
      ,IsShop = CASE 
                    WHEN Fc.CodePosSystem IS NULL THEN 0 
                    ELSE 1 
                END
      ,DocumentTypeName = Fc.FT_Name
      ,IsEffectInventory = Fc.FT_StateMojodi
      ,CanSubmitDocument = Fc.FT_SabtSanad
      ,StateInOut = Fc.FT_NoeeGardesh
      ,DocumentTypeSummery = Fc.FT_Tozihat
      ,CountNoRial = Fc.CountNoRial
      ,FixedPrice = Fc.GeymatTamamShodeh
      ,FactorState = Fc.FC_State
      ,UserNameInsertDocument = Fc.UserNameInserSanad
      ,FactorTypeParentCode = Fc.FT_CodeMoadel
      ,isConfirm = Fc.Fc_IsSanadUpdated
      ,GhT_In = ROUND(
                       CASE 
                           WHEN FT_NoeeGardesh > 0 THEN Rz_Qty_Fi_In 
                           ELSE 0 
                       END,FC.DecimalCount
                     )
      ,GhT_Out = ROUND(
                       CASE 
                           WHEN FT_NoeeGardesh > 0 THEN 0 
                           ELSE Fc.GeymatTamamShodeh 
                       END, Fc.DecimalCount
                      )
      ,Fc.EtcTel
      ,TaxSerialNumber = Fc.TaxId 
      ,ReferencedTaxSerialNumber = Fc.IrTaxId
      ,Fc.TaxReferenceNumber
	  ,ErrorMessage
	  ,ErrorCount   
      ,TaxPayersInvoiceType = Fc.CodeTaxType
      ,TaxPayersInvoiceTemplate = Fc.CodeTaxTmpl
      ,TaxPayersInvoiceTemplateName = CASE 
                                        WHEN Fc.CodeTaxTmpl = 1 THEN N'فروش'
                                        WHEN Fc.CodeTaxTmpl = 2 THEN N'فروش ارزی'
                                        WHEN Fc.CodeTaxTmpl = 3 THEN N'صورتحساب طلا جواهر'
                                        WHEN Fc.CodeTaxTmpl = 4 THEN N'قرارداد پیمانکاری'
                                        WHEN Fc.CodeTaxTmpl = 5 THEN N'قبوض خدماتی'
                                        WHEN Fc.CodeTaxTmpl = 6 THEN N'بلیت هواپیما'
                                        WHEN Fc.CodeTaxTmpl = 7 THEN N'صادرات'
                                        ELSE ''
                                      END
      ,TaxPayersInvoiceTypeName = CASE 
                                        WHEN Fc.CodeTaxType = 1 THEN N'نوع 1'
                                        WHEN Fc.CodeTaxType = 2 THEN N'نوع 2'
                                        WHEN Fc.CodeTaxType = 3 THEN N'نوع 3'
                                        ELSE ''
                                   END
      ,SettlementTypeEquivalentName = CASE
                                WHEN Pt.CodeMoadelTax = 1 THEN N'نقد با ارزش افزوده'
                                WHEN Pt.CodeMoadelTax = 2 THEN N'نقد بدون ارزش افزوده'
                                WHEN Pt.CodeMoadelTax = 3 THEN N'نسیه با ارزش افزوده'
                                WHEN Pt.CodeMoadelTax = 4 THEN N'نسیه بدون ارزش افزوده'
                                WHEN Pt.CodeMoadelTax = 5 THEN N'نقد/نسیه با ارزش افزوده'
                                WHEN Pt.CodeMoadelTax = 6 THEN N'نقد/نسیه بدون ارزش افزوده'
                             END
      ,SettlementTypeName = Pt.Name
      ,SaleSystemCode = ISNULL(Factor.SaleSystemCode,1) 
      ,Factor.TaxPayersIsControled
  FROM V_An_SanadPrice Fc  
  LEFT  JOIN sl_pardakhttypes Pt ON Pt.Code = Fc.codenoepardakht
 INNER JOIN Factor ON Factor.Code = Fc.FC_Code AND factor.SalMali = Fc.SalMali  
 INNER JOIN (
             SELECT FC_Code
                   ,FiscalYear = Fc_SalMali
                   ,RZ_Code_Anbar = MIN(RZ_Code_Anbar)
                   ,StoreCount = COUNT(DISTINCT RZ_Code_Anbar)
                   ,Rz_CodeRizMabna = MIN(CodeRizMabna)
                   ,RemainSumQty = SUM(Mandeh) 
                   ,SumQty = SUM(Qty) 
               FROM V_An_RizSanadMandeh Rz 
              GROUP BY FC_Code, Fc_SalMali 
            )Rz ON Rz.FC_Code = Fc.FC_Code AND Rz.FiscalYear = Fc.Fc_SalMali 
 OUTER APPLY ( SELECT MablaghTrs=Sum(Mablagh) 
                 FROM V_Factor_TasvehTrs                
                WHERE Factor_Salmali = @fiscalYear                 
                  AND Factor_No = fc.FC_Code )S 
 OUTER APPLY ( 
			  SELECT ErrorMessage= Max(ee.ErrorMessage), 
                     ErrorCount=Count(*)                
				FROM TaxError Ee 
               WHERE Ee.FactorSerial =Fc.FC_Code 
                 AND Ee.SalMali=fc.Fc_SalMali
             )X  
 LEFT JOIN Anbar An ON An.Code= Rz.RZ_Code_Anbar  
 WHERE 
 Fc_SalMali = @fiscalYear 
 " + filter;
    }

    /// <summary>
    /// Builds an aggregate summary like GetTaxPayersUnRegisteredInfoAsync, with narrower rules.
    /// FT_CodeMoadel 10 is excluded, SumMablagh must be above 0, and canceled documents are always
    /// excluded. isSent true keeps invoices with a tracking number, false keeps those without, and
    /// null keeps both.
    /// </summary>
    private string GetSqlInvoiceSummery(DateTime? toDate = null, bool? isSent = null)
    {
        return $@"SELECT LastInvoiceDateLocal=Max(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN Fc_DateF END),
    LastSentInvoiceDateLocal=MAX(CASE WHEN TaxId IS NOT NULL AND TaxId != 'Error' THEN Fc_DateF END),
    InvoiceCount=SUM(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN 1 END),
    SumPrice= SUM(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN SumMablagh END),
    SumDiscount=SUM(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN SumTakhfifRiz END),
    SumValueAdded=SUM(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN SumMaliyatRiz+SumAvarezRiz END),
    SumNetPrice=SUM(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN TotalPrice END)
FROM V_An_SanadPrice F  
WHERE Fc_SalMali={_fiscalYear}  
    AND FT_CodeMoadel in (1,24,25,26,27,28,29) 
    AND Fc_Gatee=1 
    AND SumMablagh > 0
    AND Fc_IsEbtal=0
    {(toDate.HasValue ? "AND DateM <=" + toDate.GetSystemDateToSql() : "")}
    {(isSent.HasValue && isSent.Value ? "AND TaxReferenceNumber IS NOT NULL" : "")}
    {(isSent.HasValue && isSent.Value.Not() ? "AND TaxReferenceNumber IS NULL" : "")}";
    }

    private async Task InsertTaxInfoAsync(TaxInfo entity)
    {
        // The INSERT writes the same eleven data columns as the UPDATE in UpdateTaxInfoAsync, plus
        // the two key columns.
        var sql = @"INSERT INTO Gn_FactorTaxInfo
           (SalMali
           ,FCCode
           ,Tins
           ,ft
           ,bpn
           ,scln
           ,scc
           ,crn
           ,billid
           ,sbc
           ,bbc
           ,cdcn
           ,cdcd)
     VALUES
           (@FiscalYear
           ,@InvoiceSerial
           ,@Tins
           ,@ft
           ,@bpn
           ,@scln
           ,@scc
           ,@crn
           ,@billid
           ,@Sbc
           ,@Bbc
           ,@Cdcn
           ,@Cdcd)";

        // Entity properties are bound by parameter name through DynamicParameters.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Called only from ClearTaxPayersErrorsAsync, after the resets.
    /// </summary>
    private async Task DeleteTaxPayersErrorLogAsync()
    {
        // A TaxError row is removed when some Factor row with that Code has a null TaxId. The year
        // is not compared, so the match is by serial alone.
        var sql = @"DELETE FROM TaxError 
 WHERE FactorSerial IN (SELECT Code FROM Factor F WHERE TaxId IS NULL) ";
        await _connectionContext.ExecuteAsync(sql);
    }

    private string GetItemsSql(short fiscalYear, long? serial = null,
        DateTime? fromDate = null, DateTime? toDate = null,
        int? documentTypeCode = null, bool? isCanceled = null)
    {
        // Returns line items whose document type has IsAnbar 0. ProductId appends "-" and the
        // property code only when one exists, because '-' + NULL is NULL and ISNULL turns it into
        // ''. So code A12 with property 7 gives A12-7, and without a property gives A12. NetPrice
        // is price minus discount plus tax and toll. A null isCanceled adds no cancel condition.
        return $@"SELECT Code = rz_code
      ,ProductCode = rz_code_kala
      ,ProductId = ka_shenaseh + ISNULL('-' + CAST(rz_codepartproperty as varchar), '')
      ,PropertyCode = rz_codepartproperty
      ,ProductName = ka_name
      ,ProductSerialNumber = Rz.serialno
      ,ProductBarcodeType = K.BarcodeType
      ,ProductTaxInPrice = K.TaxInPrice
      ,ProductCanReturn = ISNULL(K.CanReturn,1)
      ,ExpireDate = F.ExpireDate
      ,TrackingCode = rz_active_no
      ,TrackingDate = rz_active_date
      ,UnitCode = rz_code_unit
      ,UnitName = un_name
      ,UnitDecimalCount = un_decimalcount
      ,UnitRatio = F.ZaribTabdil
      ,Price = rz_fi
      ,MainPrice = rz_fi
      ,SumPrice = rz_summablagh
      ,Tax = rz_maliyat
      ,Toll = rz_avarez
      ,ValueAdded = rz_maliyat + rz_avarez
      ,Discount = rz_takhfif_riz
      ,NetPrice = rz_summablagh - rz_takhfif_riz + rz_maliyat + rz_avarez
      ,Qty = abs(rz_qty)
      ,QtyRemain = mandeh
      ,Rz.Weight
      ,Rz.Volume
      ,Summary = rz_tozihat
      ,InvoiceSerial = rz_factor_no
      ,InvoiceNumber = Fc_Id
      ,CorrespondentName = Th.FullNameFamil
      ,CorrespondentCode = FC_Code_Tarafh
      ,DocumentTypeCode = Fc_State
      ,DocumentTypeName = FT_Name
      ,BaseCode = Rz.coderizmabna
      ,StoreCode = rz_code_anbar
      ,StoreName = AN_Name
      ,AccDocumentNumber = rz_code_hs_sanadan
      ,CurrencyTypeCode = rz_codearz
      ,CurrencyTypeName = Ar.Name
      ,CurrencyTypeDecimalCount = ar.decimalcount
      ,CurrencyRate = F.rz_zarib_arz
FROM   V_an_rizsanadmandeh F   
INNER JOIN RizFactor Rz ON Rz.Code = F.RZ_Code
INNER JOIN Factor Fc ON Fc.Code = F.RZ_Factor_No 
                    AND Fc.SalMali = F.Rz_SalMali
INNER JOIN v_MoadelBaFactorTypes Fm ON Fm.Code = FT_CodeMoadel
INNER JOIN TarafHV Th ON Th.Code = F.FC_Code_Tarafh  
INNER JOIN hs_arzha Ar ON Ar.Code = F.rz_codearz 
INNER JOIN Kala K ON K.Code = rz_code_kala 
WHERE rz_salmali = {fiscalYear}
  AND Fm.IsAnbar = 0
{(serial.HasValue ? $"AND rz_factor_no ={serial}" : "")}
{(fromDate.HasValue ? "AND Fc.DateM >= " + fromDate.GetSystemDateToSql() : "")}
{(toDate.HasValue ? "AND Fc.DateM <= " + toDate.GetSystemDateToSql() : "")}
{(documentTypeCode.HasValue ? $"AND Fc_State = {documentTypeCode}" : "")}
{(isCanceled.HasValue && isCanceled.Value ? "AND Fc.IsEbtal = 1" : "")}
{(isCanceled.HasValue && isCanceled.Value.Not() ? "AND Fc.IsEbtal = 0" : "")}";
    }

    #region ZennenexClub

    /// <summary>
    /// همهٔ فاکتورهایی که دارای عضو باشند و برای همگام سازی با باشگاه مشتریان موردنیاز هستند
    /// </summary>
    public async Task<InvoiceSyncWrapper> GetAllSendableInvoices(short fiscalYear)
    {
        // Sends at most 10 invoices per call, and only certified, non-canceled ones not yet marked
        // IsSent. The customer must have a mobile number.
        var sql = @"SELECT
	TOP 10
	f.Code AS Id,
	f.Code_TarafH AS AccountId,
	Discount = payInfo.Discount,
	ServiceTypeId = 
		CASE
           WHEN RO.[Type] IS NULL THEN 0
			WHEN RO.[Type] = 1 THEN 0 
			WHEN RO.[TYPE] = 2 THEN 1
			WHEN RO.[TYPE] = 3 THEN 2
		END,
	f.CodeUser AS UserId,
	f.DateM AS CreatedOn,
	u.UserName AS GarconName,
	IsPaid = 1,
	f.IsEbtal AS IsDeleted,
	OutputName = 
		CASE
			WHEN ro.TableCode is not null THEN N'میز ' + CAST(ro.TableCode AS nvarchar)
			WHEN ro.Pager iS NOT NULL THEN N'پیجر ' + CAST(ro.Pager As nvarchar)
			ELSE m.[Name]
		END,
	ISNULL(CAST(TotalPrice AS BIGINT), 0) AS TotalPrice,

   m.[Name] AS MemberName,
	m.[Address] AS MemberAddress,
	m.MobileNo AS MemberPhone
	from FACTOR f
	OUTER APPLY(
		SELECT 
			TotalPrice = SUM(SumMablagh)+ ISNULL(SUM(r.MablaghMaliyat), 0) + ISNULL(SUM(MablaghAvarez), 0) - ISNULL(SUM(Takhfif_Riz), 0),
			Discount = ISNULL(SUM(Takhfif_Riz), 0)
		FROM RizFactor r
		WHERE Factor_No = f.Code AND f.SalMali = r.SalMali
	) payInfo

	LEFT JOIN Res_Ordering ro on ro.InvoiceSerial = f.Code and ro.InvoiceFiscalYear = f.SalMali
	LEFT JOIN LUsers u ON U.UserCode = f.CodeUserInsert
	LEFT JOIN TarafH m on m.Code = f.Code_Tarafh
WHERE (F.IsEbtal IS NULL OR F.IsEbtal = 0)
AND m.MobileNo IS NOT NULL
AND F.Gatee = 1
AND F.IsSent = 0
";

        // The year condition is appended after the query's trailing newline, so it starts a clause
        // of its own.
        sql += $"AND F.SalMali = {fiscalYear}";

        // ServiceTypeId maps a missing or type 1 order to 0, type 2 to 1 and type 3 to 2.
        // OutputName prefers the table, then the pager, then the member name. TotalPrice is price
        // plus tax and toll minus discount, so 1,000 + 90 − 100 gives 990, and 0 when the invoice
        // has no rows.
        var result =
            await GetAllAsync<InvoiceSyncDto>(sql);

        // The wrapper is filled step by step. Invoices come first, then their details, users and
        // accounts.
        var wrapper = new InvoiceSyncWrapper();
        // The invoice list is taken from the query before the record count is checked.
        wrapper.InvoiceSyncDtos = result.Result.ToList();
        // The user and account lists start empty so that the loop below can add to them.
        wrapper.UserSyncDtos = new();
        wrapper.AccountSyncDtos = new();

        // With no invoices the result has empty invoice, user and account lists, and
        // ProductCategorySyncDtos stays unset.
        if (result.RecordCount <= 0)
        {
            // Replaces the list read from the query with a new empty one before returning.
            wrapper.InvoiceSyncDtos = new();
            return wrapper;
        }

        // One details query covers every fetched invoice id. The early return above keeps the id
        // list from being empty here.
        var details = await GetInvoiceDetails(result.Result.Select(s => s.Id), fiscalYear);
        // Set to an empty list that nothing in this method adds to.
        wrapper.ProductCategorySyncDtos = new();

        // Details, users and accounts are attached invoice by invoice.
        foreach (var invoice in wrapper.InvoiceSyncDtos)
        {
            // Matching is done in memory on InvoiceId, so each invoice gets only its own rows from
            // the shared result.
            invoice.InvoiceDetailDtos = details.Result.Where(s => s.InvoiceId == invoice.Id).ToList();

            // One user entry and one account entry is added per invoice, so the same user or
            // account can appear more than once.
            if(invoice.UserId.HasValue)
                wrapper.UserSyncDtos.Add(new()
                {
                    Id = invoice.UserId.GetValueOrDefault(),
                    Name = invoice.GarconName,
                    RowVersion = GenerateRowVersion()
                });

            // Only invoices with an AccountId add an account. Sex is always sent as null.
            if(invoice.AccountId.HasValue)
                wrapper.AccountSyncDtos.Add(new()
                {
                    Id = invoice.AccountId.Value,
                    Address = invoice.MemberAddress,
                    Name = invoice.MemberName,
                    Phone = invoice.MemberPhone,
                    Sex = null
                });

        }

        // The same wrapper carries the invoices, their details, users and accounts.
        return wrapper;
    }

    private byte[] GenerateRowVersion()
    {
        // Eight random bytes, newly drawn on every call. Two calls never share a value except by
        // chance.
        var bytes = new byte[8];
        // RandomNumberGenerator fills the array from the platform's cryptographic source.
        System.Security.Cryptography.RandomNumberGenerator.Fill(bytes);
        return bytes;
    }


    private async Task<ResultSet<InvoiceDetailSyncDto>> GetInvoiceDetails(IEnumerable<long> ids, short fiscalYear)
    {
        // Quantity is sent as an absolute value, so return rows carry positive quantities.
        var sql = $@"SELECT 
	InvoiceId = Factor_No,
	Price = SumMablagh,
	ExtraPrice = 0,
	ProductId = Code_kala,
   Quantity = ABS(Qty)
FROM RizFactor
WHERE Factor_No IN ({string.Join(",", ids)})
AND SalMali = {fiscalYear}";
        // The query is handed to the inherited GetAllAsync with no filter, page or sort.
        return await GetAllAsync<InvoiceDetailSyncDto>(sql);
    }

    #endregion
}
