/*
 * Reads and updates sales invoices in a SQL Server database through Dapper, mainly to gather
 * invoice data for the tax payers system, record what comes back from it, and list installments.
 * Most public methods build a SQL string, often by interpolating filter values, and pass it either
 * to the shared connection context or to the base repository's paging and footer helpers. The
 * private builders GetInstallmentsSql and GetSql supply query text that several public methods
 * share. The logged-in user's fiscal year is read once in the constructor and scopes many of the
 * queries and writes, while other methods take the year as an argument. The tax methods read
 * unregistered serials and the header, line and payment rows of each invoice, then write tracking
 * ids, tax ids and error rows back into Factor, Gn_FactorTaxInfo and TaxError.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.Connection;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.BaseInformation;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Purchase.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Installment;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.OptimizedInvoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Report;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Installment;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using RENNOTIA.Valtelix.Infrastructure.Persistence.Base;
using System.Collections;
using System.Globalization;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

/// <summary>
/// Handles sales invoice operations including installments,
/// tax payers invoice reporting, and invoice metadata functionality.
/// </summary>
internal sealed class InvoiceRepository : BaseFactorRepository, IInvoiceRepository, IBaseInvoiceRepository
{
    #region Fields

    /// <summary>
    /// Represents fiscal year.
    /// </summary>
    private readonly short _fiscalYear;

    /// <summary>
    /// Hold an instance of translate service.
    /// </summary>
    private readonly ITranslate _translate;

    #endregion Fields

    #region Ctor

    /// <summary>
    /// Initializes a new instance of repository.
    /// </summary>
    public InvoiceRepository
    (
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate
        )
        : base(connectionContext, tokenHelper, translate)
    {
        // Casts the token helper's login info to LoginInfoModel, so any other runtime type throws
        // an InvalidCastException here. The year is captured once and stays fixed for the
        // repository's lifetime. Methods that interpolate _fiscalYear therefore always work on the
        // session's current year, whatever year the invoice or serial they are given belongs to.
        _fiscalYear = ((LoginInfoModel)tokenHelper.LoginInfo).CurrentYear.ToShort();
        // Kept separately from the base class so GetInstallmentsSql can translate the debit type
        // labels that it embeds in the SQL text.
        _translate = translate;
    }

    #endregion Ctor

    /// <summary>
    /// Lists invoice headers with correspondent, marketer, currency, totals and tax payers fields.
    /// The fiscal year is optional here: a null year drops the year condition and returns every
    /// year. The fields argument does not take part in the query.
    /// </summary>
    public async Task<ResultSet<InvoiceDto>> GetAll2(short? fiscalYear, SendStatus sendStatus, string? filter, string? sort, int pageNo, string fields = "*")
    {
        // The condition compares sendStatus with AllInvoices and then with Registered, so the
        // extra filter is added only for Registered. That filter keeps invoices whose TaxId is
        // longer than 10 characters and that are not canceled. Every other status adds nothing.
        // SumValueAdded is tax plus toll; for example, 90 plus 10 gives 100. Template and type
        // codes outside the listed values map to an empty name.
        var sql = @"SELECT 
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
" + (sendStatus != SendStatus.AllInvoices &&
    sendStatus == SendStatus.Registered ?
    @" AND Len(Fc.TaxId)>10 " +
    @" AND ISNULL(IsEbtal,0) = 0" :
    "") + @"
" + (fiscalYear is null ? "" : $"AND Fc.SalMali = {fiscalYear}");

        // The base helper applies the caller's filter, sort and page number around this raw query
        // and returns a ResultSet.
        return await GetAllAsync<InvoiceDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Gathers a list of installments in the installments page.
    /// </summary>
    public async Task<ResultSet<InstallmentDto>> GetAllInstallmentsAsync
    (
        long? serial = null,
        long? correspondentCode = null,
        bool? isSettled = null,
        string? fromTrackingDate = null,
        string? toTrackingDate = null,
        string? selectionCriteria = null,
        string? filter = null,
        string? sort = null,
        int pageNo = 0
    )
    {
        // Shares its query text with GetAllInstallmentsActionAsync, so the page rows and the
        // footer totals are always computed over the same set of installments.
        var sql = GetInstallmentsSql
        (
            serial,
            correspondentCode,
            fromTrackingDate,
            toTrackingDate,
            selectionCriteria,
            isSettle: isSettled
        );

        // The filter and sort are applied by the base paging helper on the outer SELECT, which is
        // why they can refer to derived columns such as RemainedAmount.
        return await GetAllAsync<InstallmentDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Gathers an aggregate row based on the installments.
    /// </summary>
    public async Task<InstallmentActionDto?> GetAllInstallmentsActionAsync
    (
        string? actionFooter,
        long? serial,
        long? correspondentCode,
        bool? isSettled,
        string fromTrackingDate,
        string toTrackingDate,
        string? selectionCriteria = null,
        string? filter = null
    )
    {
        // Takes the same criteria as GetAllInstallmentsAsync but has no page number, so the footer
        // aggregates cover every matching installment and not just the visible page.
        var sql = GetInstallmentsSql
        (
            serial,
            correspondentCode,
            fromTrackingDate,
            toTrackingDate,
            selectionCriteria,
            isSettle: isSettled
        );

        // actionFooter is passed through unchanged to the base helper, which builds the aggregate
        // row from the installments query and the filter. The result is null when the helper finds
        // nothing.
        return await GetActionFooterAsync<InstallmentActionDto>(actionFooter, sql, filter);
    }

    /// <summary>
    /// Return query of installments.
    /// </summary>
    private string GetInstallmentsSql
    (
        long? serial = null,
        long? correspondentCode = null,
        string? fromTrackingDate = null,
        string? toTrackingDate = null,
        string? selectionCriteria = null,
        bool? isSettle = null
    )
    {
        // The inner query builds one row per debit article; the outer query adds RemainedAmount =
        // Amount - SettledAmount. Amount takes the credit column when the debit column is 0,
        // otherwise the debit. For example, Badahkar 0 and Bastankar 500 with 200 settled gives
        // Amount 500 and RemainedAmount 300. SettledAmount sums MablaghPass over Hs_ArtiklPassed
        // and falls back to 0. The two FOR XML PATH('') subqueries join the settling treasury
        // document codes and their years, each value followed by a comma (CHAR(44)), so a result
        // reads like "12,15,". DebitType is 2 when chkNo is null and 1 otherwise.
        var sql =
        $@"SELECT *, RemainedAmount = Amount - SettledAmount  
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
{(isSettle is true ? "AND (Amount - SettledAmount )=0" : "")}
{(isSettle.HasValue && isSettle.Value.Not() ? "AND (Amount - SettledAmount ) > 0" : "")}";

        // Returns raw SQL with no ORDER BY and no paging. Callers add these through the base
        // helpers.
        return sql;
    }

    /// <summary>
    /// Converts a comma separated list of article codes into a numeric list for an IN clause.
    /// </summary>
    private static string ToCodeList(string? codes)
    {
        // Splits on commas, drops empty entries and trims spaces, then parses each part as an
        // invariant-culture long. For example, "12, 7,,3" becomes the numbers 12, 7 and 3 before
        // they are joined. Any part that is not an integer makes long.Parse throw FormatException,
        // so the query string is never built. A null input yields no numbers.
        return (codes ?? string.Empty)
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(code => long.Parse(code, NumberStyles.Integer, CultureInfo.InvariantCulture))
            .Join();
    }

    /// <summary>
    /// Fetches invoice header info alongside related adjustments or debits according to the tax API specifications.
    /// </summary>
    public async Task<IEnumerable<TaxHeader>> GetTaxPayersInvoiceHeaderAsync(IEnumerable<long> serials)
    {
        // Two SELECTs joined by UNION ALL give one header row per serial. The first covers
        // invoices whose FT_CodeMoadel is not 10; the second covers those where it is 10. ins is 2
        // for parent code 25, 3 for 24 and 26 to 29, and 1 otherwise. tob maps IsHaghighi 1 to 1
        // and 0 to 2, and adds one to any other value, so 2 becomes 3. bpn uses the national code
        // when IsHaghighi is 3. Both halves filter on _fiscalYear and not on the year of each
        // serial.
        var sql =
            $@"SELECT indatim = dbo.UNIX_TIMESTAMP(Fc_DateM),
   indati2m = dbo.UNIX_TIMESTAMP(Fc_Date_Regm),
   inty = ISNULL(CodeTaxType,1),
   DateM = Fc_DateM,
   RegDateM = Fc_Date_Regm,
   inno = FC_ID,
   irtaxid = IrTaxId,
   inp = CodeTaxTmpl,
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
WHERE A.FC_Code IN ({serials.Join()})
   AND A.Fc_SalMali = {_fiscalYear}
   AND A.FT_CodeMoadel<>10   
UNION ALL
SELECT indatim = dbo.UNIX_TIMESTAMP(Fc_DateM),
   indati2m = dbo.UNIX_TIMESTAMP(Fc_Date_Regm),
   inty = ISNULL(CodeTaxType,1),
   DateM = Fc_DateM,
   RegDateM = Fc_Date_Regm,
   inno = FC_ID,
   irtaxid = IrTaxId,
   inp = CodeTaxTmpl,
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
WHERE A.FC_Code IN ({serials.Join()})
   AND A.Fc_SalMali = {_fiscalYear}
   AND A.FT_CodeMoadel=10   ";

        // The serials are interpolated into the IN list through the Join extension. No parameters
        // are sent.
        var result = await _connectionContext.QueryAsync<TaxHeader>(sql);

        // Rows come back in whatever order the UNION ALL produces them, so callers should match
        // rows by InvoiceSerial rather than by position.
        return result;
    }

    /// <summary>
    /// Fetches detailed invoice item data as required for tax API line-level uploads.
    /// </summary>
    public async Task<IEnumerable<TaxDetail>> GetTaxPayersInvoiceDetailAsync(long serial)
    {
        // One row per RizFactor line of the serial in the session's fiscal year. fee is
        // abs(SumMablagh / Qty), rounded to 7 places after Qty is cast to decimal(25,10). cut and
        // exr are null when the currency's tax code is IRR. adis is the amount less the discount;
        // vam and vop are toll plus tax. tsstam is adis plus vam, so 1000 - 100 + 81 + 9 = 990. nw
        // divides a positive weight by 1000, so 2500 becomes 2.5; a weight of zero or less gives
        // null. sstid prefers the part property's tax number over the product's.
        var sql =
            $@"SELECT sstid = ISNULL(P.TaxNum,K.TaxId),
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

        // Returns an empty sequence when the serial has no lines in the session's fiscal year.
        return await _connectionContext.QueryAsync<TaxDetail>(sql);
    }

    /// <summary>
    /// Fetches invoice returned item detailged for tax reporting.
    /// </summary>
    public async Task<IEnumerable<TaxDetail>> GetTaxPayersReturnedInvoiceDetailAsync(long serial)
    {
        // Builds the returned lines for serial. The inner query R pairs each base line F with any
        // line M whose CodeRizMabna points at it. X locates the base invoice through the lines of
        // serial. SumMablagh, the discount, toll and tax become F minus M, and the unit fee
        // prefers M's price. R fixes Factor_No to serial and SalMali to the session year, so the
        // join to Factor always reads that invoice. Lines with a remaining quantity of 0 are
        // dropped.
        var sql =
            $@"SELECT sstid = ISNULL(P.TaxNum,K.TaxId),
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

        // The result can be empty when no line of the matched invoices has a remaining quantity.
        return await _connectionContext.QueryAsync<TaxDetail>(sql);
    }

    /// <summary>
    /// Fetches payment/payment terminal records for an invoice.
    /// </summary>
    public async Task<IEnumerable<TaxPayment>> GetTaxPayersInvoicePaymentsAsync(long serial)
    {
        // Only settlements with Trs_Type = 1 for this serial in the session year are returned.
        // Terminal, serial, server and tracking values map to the tax payment fields, pcn and pid
        // are null, and pdt is always 0.
        var sql =
            $@"SELECT iinn = TerminalID,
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

        // An invoice with no matching settlement returns an empty sequence, not null.
        return await _connectionContext.QueryAsync<TaxPayment>(sql);
    }

    /// <summary>
    /// Fetches all invoices (serial + state) not yet registered in tax system.
    /// </summary>
    /// <param name="fromDate">fromDate (optional).</param>
    /// <param name="toDate">toDate (optional).</param>
    /// <param name="onlyIsControled">Indicates whether only the controlled invoices is fetched.</param>
    /// <param name="isCertained">isCertained (optional).</param>
    /// <param name="sendState">sendState (optional).</param>
    /// <returns>List of SerialCertainedDto.</returns>
    public async Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceAsync
    (
        DateTime? fromDate,
        DateTime? toDate,
        bool? onlyIsControled = null,
        bool? isCertained = null,
        InvoiceSendState? sendState = null
    )
    {

        // An invoice counts as unregistered when its TaxId is null or shorter than 10 characters.
        // Canceled invoices are kept only for parent code 24. Date bounds compare only the date
        // part of Fc_DateM. isCertained is turned into 0 or 1 with ToInt. Each send state adds its
        // own condition: Send requires a tracking number, UnSend requires none, and Pending
        // requires TaxId to be the text Pending. A null state adds nothing. onlyIsControled
        // filters only when it is true; false and null behave the same.
        var sql =
            $@"SELECT Serial = Fc_Code,
   IsCertained = Fc_Gatee,
   Date = Fc_DateM,
   Time = Fc_InsertTime,
   TaxPayersTrackingId = F.TaxReferenceNumber
FROM V_An_SanadPrice F  
INNER JOIN Factor F2 ON F.Fc_Code = F2.Code AND F.Fc_SalMali = F2.SalMali
WHERE Fc_SalMali = {_fiscalYear}
   AND FT_CodeMoadel in (1,10,24,25,26,27,28,29)  
   AND (Fc_IsEbtal=0 OR FT_CodeMoadel=24) 
   AND LEN(IsNull(F.TaxId,Space(0))) < 10 
   {(fromDate.HasValue ? "AND cast(Fc_DateM as date) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND cast(Fc_DateM as date) <= " + toDate.GetSystemDateToSql() : "")}
   {(isCertained.HasValue ? $"AND Fc_Gatee = {isCertained.ToInt()}" : "")}
   {(sendState == InvoiceSendState.Send ? "AND F.TaxReferenceNumber IS NOT NULL" : "")}
   {(sendState == InvoiceSendState.UnSend ? "AND F.TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(F.TaxId,Space(0)) = 'Pending'" : "")}
   {(onlyIsControled == true ? "AND ISNULL(F2.TaxPayersIsControled,0) = 1" : "")}
   ";
        // Results are limited to the session's fiscal year and come back in no guaranteed order.
        return await _connectionContext.QueryAsync<SerialCertainedDto>(sql);
    }

    /// <summary>
    /// Fetches all invoices (serial + state) not yet registered in tax system.
    /// </summary>
    /// <param name="fromDate">fromDate (optional).</param>
    /// <param name="toDate">toDate (optional).</param>
    /// <param name="isCertained">isCertained (optional).</param>
    /// <param name="sendState">sendState (optional).</param>
    /// <returns>List of SerialCertainedDto.</returns>
    public async Task<IEnumerable<SerialCertainedDto>> GetTaxPayersUnRegisteredInvoiceXlsAsync
    (
        DateTime? fromDate,
        DateTime? toDate,
        bool? isCertained = null,
        InvoiceSendState? sendState = null
    )
    {

        // Reads Gn_TaxFactor instead of Factor, with no fiscal year condition. DateFactor is taken
        // as text: the first 10 characters go through dbo.GetEngDate, and characters 11 to 18 are
        // the time. The two parts are joined and cast to datetime. IsCertained is always returned
        // as true. The date bounds compare the converted date text against the value from
        // GetSystemDateToSql.
        var sql =
            $@"SELECT Serial = IdFactor,
   IsCertained = cast(1 as bit),
   Date = cast(dbo.GetEngDate(Left(f.DateFactor,10))+Space(0)+substring(f.DateFactor,11,8) as datetime),
   Time = substring(f.DateFactor,11,8),
   TaxPayersTrackingId = TaxReferenceNumber
FROM Gn_TaxFactor F  
WHERE 1=1 
   {(fromDate.HasValue ? "AND dbo.GetEngDate(Left(f.DateFactor,10)) >= " + fromDate.GetSystemDateToSql() : "")}
   {(toDate.HasValue ? "AND dbo.GetEngDate(Left(f.DateFactor,10)) <= " + toDate.GetSystemDateToSql() : "")}
   {(sendState == InvoiceSendState.Send ? "AND TaxReferenceNumber IS NOT NULL" : "")}
   {(sendState == InvoiceSendState.UnSend ? "AND TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(TaxId,Space(0)) = 'Pending'" : "")}";
        // The send-state conditions match those of the Factor-based query, and an unset state adds
        // no filter.
        return await _connectionContext.QueryAsync<SerialCertainedDto>(sql);
    }

    /// <summary>
    /// Records a tax API error for an invoice.
    /// </summary>
    /// <param name="number">number.</param>
    /// <param name="errorDescription">errorDescription.</param>
    public async Task InsertTaxPayersErrorAsync(long number, string errorDescription)
    {
        // The error text is sent as a Dapper parameter, while the year and serial are
        // interpolated. Each call inserts a new row, so repeated errors for the same invoice pile
        // up until DeleteTaxPayersError or ClearTaxPayersErrorsAsync removes them.
        var sql =
            $@"INSERT INTO TaxError (
   SalMali,
   FactorSerial,
   ErrorMessage)
VALUES (
   {_fiscalYear},
   {number},
   @ErrorDescription
)   ";

        // Uses the session's fiscal year. InsertTaxPayersError, by contrast, takes the year
        // explicitly.
        await _connectionContext.ExecuteAsync(sql, new { ErrorDescription = errorDescription });
    }

    /// <summary>
    /// Updates the tax reference number and tmp_tid (temporary Tax ID) for a given invoice.
    /// </summary>
    /// <param name="number">number.</param>
    /// <param name="taxPayersTrackingId">taxPayersTrackingId.</param>
    public async Task UpdateTaxPayersTrackingIdAsync(long number, string taxPayersTrackingId, string taxId)
    {
        // Matches invoices on Fc.CodeUser rather than on Fc.Code, and restricts them to the
        // session year and the listed parent document codes. It stores the tracking number, moves
        // the given tax id into TmpTaxId and sets TaxId to null. After that, the invoice counts as
        // sent but unregistered in the queries that test TaxReferenceNumber and the length of
        // TaxId.
        var sql =
            $@"UPDATE Fc SET
   TaxReferenceNumber = @TaxPayersTrackingId,
   TmpTaxId = @TaxId,
   TaxId = null
FROM Factor Fc
INNER JOIN FactorTypes Ft ON Ft.Code = Fc.State
WHERE Fc.CodeUser = {number}
   AND SalMali = {_fiscalYear}
   AND Ft.CodeMoadel IN(1,10,24,25,26,27,28,29) ";

        // Both string values are sent as parameters, so quotes in them need no escaping.
        await _connectionContext.ExecuteAsync(sql, new { TaxPayersTrackingId = taxPayersTrackingId, TaxId = taxId });
    }

    public async Task UpdateTaxPayersIdAsync()
    {
    }

    /// <summary>
    /// Summary of Iran_tax_payors_get_unregetered_info_query query
    /// </summary>
    /// <returns>A task containing the invoice count, sum price, sum discount, sum value added, and net price.</returns>
    public async Task<TaxPayersInvoicesSummaryDto> GetTaxPayersUnRegisteredInfoAsync(InvoiceSendState sendState, DateTime? toDate = null, bool? onlyIsControled = null, IEnumerable<long>? serials = null)
    {
        // Every aggregate repeats the test that TaxId is shorter than 10 characters, which the
        // WHERE clause already enforces. With no matching rows the counts and sums are NULL,
        // because SUM over CASE without ELSE gives NULL rather than 0. Only certified invoices
        // (Fc_Gatee = 1) are counted. Send excludes TaxId Failed, Pending requires TaxId Pending,
        // and a null serials list means no serial filter.
        var sql =
            $@"SELECT LastInvoiceDateLocal=Max(CASE WHEN LEN(ISNULL(F.TaxId,Space(0))) < 10 THEN Fc_DateF END),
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
   {(sendState == InvoiceSendState.UnSend ? "AND F.TaxReferenceNumber IS NULL" : "")}
   {(sendState == InvoiceSendState.Send ? "AND F.TaxReferenceNumber IS NOT NULL AND ISNULL(F.TaxId,Space(0)) NOT IN ('Failed')" : "")}
   {(sendState == InvoiceSendState.Pending ? "AND ISNULL(F.TaxId,Space(0)) = 'Pending'" : "")}
   {(serials != null ? "AND Fc_Code IN (" + serials.Join() + ")" : "")}
   {(onlyIsControled == true ? "AND ISNULL(F2.TaxPayersIsControled,0) = 1" : "")}";

        // An aggregate query without GROUP BY always yields exactly one row, so a DTO is returned
        // even when nothing matched, with its nullable totals left unset.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<TaxPayersInvoicesSummaryDto>(sql, null);
        return result;
    }

    /// <summary>
    /// Checks if a fiscal year has any linked invoices in the Factor table.
    /// </summary>
    /// <param name="fiscalYearCode">fiscalYearCode.</param>
    /// <returns>A task containing a boolean indicating whether the fiscal year has any linked invoices.</returns>
    public async Task<bool> HasLinkFiscalYearAsync(short fiscalYearCode)
    {
        // Counts every Factor row of the year regardless of its document type. The NOLOCK hint
        // lets the count read uncommitted rows.
        var sql =
                $@"SELECT COUNT(*) FROM Factor WITH(NOLOCK) WHERE SalMali = {fiscalYearCode}";

        // Any count above zero means the year is in use.
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, null);
        return result > 0;
    }

    /// <summary>
    /// Checks if a shopping center has any linked invoices in the Factor table.
    /// </summary>
    /// <param name="shoppingCenterCode">shoppingCenterCode.</param>
    /// <returns>A task containing a boolean indicating whether the shopping center has any linked invoices.</returns>
    public async Task<bool> HasLinkShoppingCenterAsync(short shoppingCenterCode)
    {
        // Same pattern as HasLinkFiscalYearAsync, keyed on the shopping center code.
        var sql =
                $@"SELECT COUNT(*) FROM Factor WITH(NOLOCK) WHERE Code_SL_Centers = {shoppingCenterCode}";

        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, null);
        return result > 0;
    }

    /// <summary>
    /// Retrieves the minimum invoice date that has associated tax payers errors for a specified fiscal year.
    /// </summary>
    /// <param name="fiscalYear">fiscalYear.</param>
    /// <returns>A task containing the minimum invoice date as a string.</returns>
    public async Task<string?> GetMinDateTaxPayersError(long fiscalYear)
    {
        // The fiscal year condition sits in the join's ON clause; for an inner join this filters
        // the same way a WHERE would. MIN over no rows gives NULL.
        var sql =
            $@"SELECT MIN(datef) 
  FROM TaxError T
 INNER JOIN Factor C WITH(NOLOCK) ON C.Code = T.FactorSerial 
                                 AND C.SalMali = T.SalMali 
                                 AND T.salmali={fiscalYear}";

        // Returns null when no invoice of that year has a logged error.
        var result = await _connectionContext.ExecuteScalarAsync<string>(sql, null);

        return result;
    }

    /// <summary>
    /// Retrieves the last eligible invoice date based on sent state.
    /// </summary>
    public async Task<string?> GetTaxPayersValidLastInvoiceDate(long fiscalYear, bool isSent)
    {
        // Looks only at certified invoices of the listed parent codes whose TaxId is shorter than
        // 10 characters. isSent chooses between those that have a tracking number and those that
        // do not. Fc_DateF is read as text, so MAX picks the highest string.
        var sql =
            $@"SELECT MAX(Fc_DateF)  
  FROM V_An_SanadPrice F WITH(NOLOCK)   
 WHERE Fc_SalMali={fiscalYear}
   AND FT_CodeMoadel in (1,10,24,25,26,27,28,29) 
   And Fc_Gatee=1 
   AND LEN(ISNULL(TaxId,Space(0)))<10  
   {(isSent ? " AND TaxReferenceNumber IS NOT NULL" : " AND TaxReferenceNumber IS NULL")}";

        // Null when no invoice matches.
        var result = await _connectionContext.ExecuteScalarAsync<string>(sql, null);

        return result;
    }

    /// <summary>
    /// Inserts tax payers error info per invoice.
    /// </summary>
    public async Task InsertTaxPayersError(long fiscalYear, long invoiceSerial, string errorMessage)
    {
        // Unlike InsertTaxPayersErrorAsync, this takes the year explicitly and also writes an
        // empty ReferenceNumber and a fixed ErrorCode of 1.
        var sql =
            $@"INSERT INTO TaxError 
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

        // Only the message is parameterized.
        await _connectionContext.ExecuteAsync(sql, new { ErrorMessage = errorMessage });
    }

    /// <summary>
    /// Deletes errors no longer relevant for a given invoice.
    /// </summary>
    public async Task DeleteTaxPayersError(long fiscalYear, long invoiceSerial)
    {
        // Removes every logged error for one invoice and year. Deleting when no rows exist is a
        // no-op.
        var sql =
            $@"DELETE FROM TaxError WHERE FactorSerial={invoiceSerial} AND SalMali = {fiscalYear}";

        // Nothing is returned, so callers cannot tell how many rows were removed.
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Retrieves a dynamic, paginated and filterable list of invoices.
    /// </summary>
    /// <param name="fiscalYear">fiscalYear.</param>
    /// <param name="sendStatus">sendStatus.</param>
    /// <param name="errorStatus">errorStatus.</param>
    /// <param name="filter">filter.</param>
    /// <param name="sort">sort.</param>
    /// <param name="pageNo">pageNo.</param>
    /// <param name="fields">fields.</param>
    /// <returns>A task containing the result set of invoices.</returns>
    public async Task<IEnumerable<InvoiceDetailedDto>> GetAll
    (
        long fiscalYear,
        SendStatus sendStatus,
        Application.Enums.Sale.TaxPayers.ErrorStatus errorStatus,
        bool isTaxPayersControled,
        string? filter,
        string? sort,
        int pageNo,
        string fields = "*"
    )
    {
            // Every listing is limited to certified invoices of the listed parent codes with a
            // positive amount. The status and error conditions below are appended to this text,
            // and the whole string becomes GetSql's trailing filter, so each fragment must begin
            // with AND.
            var dummyAC = @"   AND Fc_Gatee=1 
   AND FT_CodeMoadel IN (1,10,24,25,26,27,28,29) 
   AND SumMablagh > 0";

        // Registered and the reselect statuses need TaxId longer than 10 characters, and UnSend,
        // Send and the returned statuses need it shorter than 10. A TaxId of exactly 10 characters
        // falls into neither group. Send is told apart from UnSend by whether a tracking number
        // exists. Any unlisted status adds nothing.
        dummyAC +=
            sendStatus switch
            {
                SendStatus.UnSend => " AND Fc.TaxReferenceNumber IS NULL AND Len(IsNull(Fc.TaxId,Space(0)))<10 And Fc_IsEbtal<>1 ",
                SendStatus.Send => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 And Fc.TaxReferenceNumber IS NOT Null",
                SendStatus.Registered => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 And Fc_IsEbtal<>1",
                SendStatus.InvoiceSaleReselect => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 AND Ft_CodeMoadel=25 ",
                SendStatus.ReturnedInvoiceSale => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 AND Ft_CodeMoadel=25 ",
                SendStatus.ReturnedInvoiceSaleReselect => " AND Len(IsNull(Fc.TaxId,Space(0)))>10 AND (Ft_CodeMoadel IN (24,26,27,28,29) OR IsEbtal = 1) ",
                SendStatus.ReturnedInvoiceSale_ => " AND Len(IsNull(Fc.TaxId,Space(0)))<10 AND Ft_CodeMoadel IN (24,26,27,28,29) ",
                _ => ""
            };

        // These subqueries use @fiscalYear, which is bound by the parameter object passed at the
        // end, so TaxError rows are matched by serial within the requested year only.
        dummyAC +=
            errorStatus switch
            {
                Application.Enums.Sale.TaxPayers.ErrorStatus.WithError => " AND Fc_Code IN (SELECT FactorSerial From TaxError WHERE SalMali=@fiscalYear)",
                Application.Enums.Sale.TaxPayers.ErrorStatus.WithoutError => " AND Fc_Code NOT IN (SELECT FactorSerial From TaxError WHERE SalMali=@fiscalYear)",
                _ => ""
            };

        if (isTaxPayersControled)
        {
            // Only controlled invoices are kept. A null TaxPayersIsControled counts as not
            // controlled.
            dummyAC += " AND ISNULL(TaxPayersIsControled,0) = 1";
        }

        // GetSql puts the accumulated conditions after its own fiscal year condition.
        var sql = GetSql(dummyAC);

        // The base helper wraps the query with the caller's filter, sort, page and field list.
        // This call passes 100 as its last argument.
        sql = GetSqlPaging(sql, filter, pageNo, sort, fields, 100);

        // FiscalYear here comes from the argument, not from _fiscalYear. GetSql's OUTER APPLY on
        // settlements is tied to the same value.
        return await _connectionContext.QueryAsync<InvoiceDetailedDto>(sql, new { FiscalYear = fiscalYear });
    }

    /// <summary>
    /// Despite its name, this query has no date condition. It returns every invoice of the given
    /// year with parent code 1 or 10 that has no tracking number, with the customer's national code
    /// joined from TarafH.
    /// </summary>
    public async Task<IEnumerable<InvoiceHeader1Dto>> GetInvoiceHeaderByDate(long fiscalYear)
    {
        var sql =
            @"SELECT CorrespondentNationalCode = T.CodeMelli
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

        // The year is sent as a parameter. The other filters are fixed in the text.
        return await _connectionContext.QueryAsync<InvoiceHeader1Dto>(sql, new { FiscalYear = fiscalYear });
    }

    /// <summary>
    /// Checks whether the invoice with the specified serial has been sent to the tax portal.
    /// </summary>
    /// <param name="invoiceSerial">invoiceSerial.</param>
    /// <param name="fiscalYear">fiscalYear.</param>
    /// <returns>A task containing a boolean indicating whether the invoice has been sent to the tax portal.</returns>
    public async Task<bool> IsSendToTaxPayersAsync(long invoiceSerial, short fiscalYear)
    {
        // An invoice that does not exist and one with no tracking number both give a count of 0,
        // so both return false.
        var sql =
                $@"SELECT COUNT(*) 
  FROM Factor
 WHERE SalMali = {fiscalYear}
   AND Code = {invoiceSerial}
   AND TaxReferenceNumber IS NOT NULL";

        // Any count above zero means the invoice has been sent.
        var result = await _connectionContext.ExecuteScalarAsync<long>(sql, null);
        return result > 0;
    }

    /// <summary>
    /// Inserts or updates tax fiscal information of an invoice.
    /// </summary>
    /// <param name="entity">entity.</param>
    public async Task UpdateTaxInfoAsync(TaxInfo entity)
    {
        // The existing row is read first to choose between UPDATE and INSERT, using the serial and
        // year carried by the entity.
        var info = await GetTaxInfoAsync(entity.InvoiceSerial, entity.FiscalYear);

        if (info is not null)
        {
            // Overwrites eleven columns from the entity, including null values. Tob and Tinb are
            // read by GetTaxInfoAsync but are never written here.
            var sql =
                $@"   UPDATE Gn_FactorTaxInfo 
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

            // DynamicParameters built from the entity exposes its properties, such as
            // InvoiceSerial and FiscalYear, as the @ parameters.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }
        else
        {
            // Runs only when no Gn_FactorTaxInfo row exists yet for the serial and year.
            await InsertTaxInfoAsync(entity);
        }
    }

    /// <summary>
    /// Deletes tax information for specified invoices.
    /// </summary>
    public async Task DeleteTaxInfoBySerialAsync(IEnumerable<long> serials)
    {
        // Uses the session's fiscal year, so rows for the same serials in other years stay in
        // place.
        var sql =
            $@"DELETE Gn_FactorTaxInfo WHERE FCCode IN ({serials.Join()}) AND SalMali = {_fiscalYear}";

        // An empty serials list is not checked before the statement is sent.
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Updates the tax type and template for selected invoices.
    /// </summary>
    public async Task UpdateTaxTypeAndTemplateAsync(IEnumerable<long> invoiceSerials, short fiscalYear, int taxType, int taxTemplate)
    {
        // Every listed serial receives the same type and template code, with all values
        // interpolated.
        var sql =
            $@"UPDATE Factor 
   SET CodeTaxType={taxType}
      ,CodeTaxTmpl={taxTemplate} 
 WHERE SalMali={fiscalYear} 
   AND Code IN({invoiceSerials.Join()})";

        // Issued as a single statement, so all serials are updated together.
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Updates the tax ID and/or reference tax ID of an invoice.
    /// </summary>
    public async Task UpdateTaxIdAsync(long fiscalYear, long invoiceSerial, string taxId, string referencedTaxId)
    {
        // Both ids are parameters. Passing an empty referencedTaxId stores an empty string rather
        // than null.
        var sql =
            $@"UPDATE Factor 
   SET TaxId = @TaxId
      ,IrTaxId = @ReferencedTaxId
 WHERE Code = {invoiceSerial} 
   AND SalMali = {fiscalYear}";

        // When taxId is empty according to IsEmpty, a second UPDATE is appended to clear the
        // tracking number. The invoice then counts as unsent again in the send-state filters.
        if (taxId.IsEmpty())
        {
            // Appended to the same batch, so both statements run in one ExecuteAsync call.
            sql +=
                $@"UPDATE Factor SET TaxReferenceNumber = NULL 
WHERE Code = {invoiceSerial} 
   AND SalMali = {fiscalYear}";
        }

        // The same parameter object serves both statements. Only the first one uses it.
        await _connectionContext.ExecuteAsync(sql, new { TaxId = taxId, ReferencedTaxId = referencedTaxId });
    }

    /// <summary>
    /// Clears tax-related errors from batch and individual invoices.
    /// </summary>
    public async Task ClearTaxPayersErrorsAsync(long fiscalYear)
    {
        // Resets the tracking number and TaxId of Factor rows in the year whose TaxId is error,
        // failed or contains found, or that have any logged error. It then applies the same reset
        // to Gn_TaxFactor, with no year condition. Both statements check TaxError, so they must
        // run while the error rows still exist.
        var sql =
            $@"UPDATE F 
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

        // The error rows must still exist while these updates run, because the IN subqueries read
        // them.
        await _connectionContext.ExecuteAsync(sql);

        // Runs only after the reset, since it deletes error rows whose invoice TaxId is now null.
        // Calling it first would remove the rows the updates depend on.
        await DeleteTaxPayersErrorLogAsync();
    }

    /// <summary>
    /// Retrieves tax payers' additional info for an invoice.
    /// </summary>
    public async Task<TaxInfoDto?> GetTaxInfoAsync(long invoiceSerial, short fiscalYear)
    {
        // Returns the stored tax payer fields of one invoice, renaming FCCode and SalMali to match
        // the DTO.
        var sql =
            $@"SELECT InvoiceSerial = FCCode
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

        // Returns null when no row exists. UpdateTaxInfoAsync relies on this to decide to insert.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<TaxInfoDto>(sql, null);

        return result;
    }

    /// <summary>
    /// Return sum amount from the sum of the mablaghs for a date range.
    /// </summary>
    /// <param name="fromDate">fromDate.</param>
    /// <param name="toDate">toDate.</param>
    /// <returns>The sum of mablagh for the sales invoices.</returns>
    public async Task<decimal> GetSumAmountAsync(DateTime fromDate, DateTime toDate)
    {
        // Sums line amounts of invoices whose document type has CodeMoadel 1. Both date bounds are
        // inclusive and compared against DateM, the full datetime value.
        var sql =
                @"SELECT SUM(SumMablagh)
FROM   RizFactor Rz 
INNER JOIN Factor Fc ON Fc.Code = Rz.Factor_No AND Fc.SalMali = Rz.SalMali 
INNER JOIN FactorTypes Ty ON Ty.Code = Fc.State
WHERE Ty.CodeMoadel = 1
AND Fc.DateM >= @FromDate
AND Fc.DateM <= @ToDate";

        // The dates are sent as parameters.
        var result = await _connectionContext.ExecuteScalarAsync<decimal>(sql, new { FromDate = fromDate, ToDate = toDate });
        return result;
    }

    /// <summary>
    /// Retrieves the TaxId for a specified invoice.
    /// </summary>
    /// <param name="invoiceSerial">invoiceSerial.</param>
    /// <param name="fiscalYear">fiscalYear.</param>
    /// <returns>A task containing the TaxId as a string.</returns>
    public async Task<string?> GetTaxPayersIdAsync(long invoiceSerial, short fiscalYear)
    {
        // Reads TaxId directly from Factor. A missing invoice and a null TaxId both return null.
        var sql =
            $@"SELECT TaxId FROM Factor WHERE Code = {invoiceSerial} AND SalMali = {fiscalYear}";

        // ExecuteScalarAsync takes the first column of the first row.
        var result = await _connectionContext.ExecuteScalarAsync<string>(sql);

        return result;
    }

    /// <summary>
    /// Returns SQL query skeleton for invoice tax/sales info.
    /// </summary>
    /// <param name="filter">filter.</param>
    /// <returns>A string containing the SQL query skeleton for invoice tax/sales info.</returns>
    private string GetSql(string filter)
    {
        // The Rz subquery groups mandeh lines per invoice. Because it is an INNER JOIN, invoices
        // with no lines there are left out. StoreCount counts distinct stores; above 1, StoreCode
        // becomes -2 and the store name becomes a fixed label, while Anbar is still joined on the
        // MIN store code. GhT_In and GhT_Out split the value by FT_NoeeGardesh and round it to the
        // currency's DecimalCount. X adds the highest error text and the error count per invoice.
        var sql =
            @"SELECT FactorSerial = Fc.FC_Code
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

        // The returned SQL still contains @fiscalYear, which the caller must bind.
        return sql;
    }

    /// <summary>
    /// Returns SQL query skeleton for invoice summary for tax payers.
    /// </summary>
    /// <param name="toDate">toDate (optional).</param>
    /// <param name="isSent">isSent (optional).</param>
    /// <returns>A string containing the SQL query skeleton for invoice summary for tax payers.</returns>
    private string GetSqlInvoiceSummery
    (
        DateTime? toDate = null,
        bool? isSent = null
    )
    {
        // Aggregates certified, non-canceled invoices of the session year with a positive amount.
        // Unlike GetTaxPayersUnRegisteredInfoAsync, parent code 10 is excluded and there is no
        // WHERE condition on TaxId, so only the CASE expressions limit the sums to unregistered
        // invoices. The last-sent date only requires a TaxId other than Error. isSent true or
        // false picks invoices with or without a tracking number, and null applies no condition.
        return
$@"SELECT LastInvoiceDateLocal=Max(CASE WHEN LEN(ISNULL(TaxId,Space(0))) < 10 THEN Fc_DateF END),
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

    /// <summary>
    /// Used only by UpdateTaxInfoAsync when no row exists. As with the update, Tob and Tinb are not
    /// written.
    /// </summary>
    private async Task InsertTaxInfoAsync(TaxInfo entity)
    {
        // Parameter names such as @ft and @bpn must match property names on the entity;
        // DynamicParameters supplies them.
        var sql =
            @"INSERT INTO Gn_FactorTaxInfo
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

        // A second insert for the same serial and year is not prevented here. The caller checks
        // first.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Removes error rows whose invoice TaxId is null, across all years, because the Factor
    /// subquery has no year filter.
    /// </summary>
    private async Task DeleteTaxPayersErrorLogAsync()
    {
        // Matches on serial only, so an error row is deleted if a Factor row with that code and a
        // null TaxId exists in any year.
        var sql =
            @"DELETE FROM TaxError 
 WHERE FactorSerial IN (SELECT Code FROM Factor F WHERE TaxId IS NULL) ";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Builds a line-level query over mandeh lines of non-inventory document types for one fiscal
    /// year. Each optional argument adds one condition: serial, the inclusive date bounds, the
    /// document state and the canceled flag. Null arguments add nothing.
    /// </summary>
    private string GetItemsSql(short fiscalYear, long? serial = null, DateTime? fromDate = null, DateTime? toDate = null, int? documentTypeCode = null, bool? isCanceled = null)
    {
        // ProductId appends a dash and the part property code only when that code is not null,
        // because concatenating with NULL yields NULL, which ISNULL turns into ''. For example,
        // shenaseh A12 with property 5 gives A12-5. NetPrice is amount - discount + tax + toll,
        // and Qty is the absolute quantity. ProductCanReturn defaults to 1.
        var sql =
            $@"SELECT Code = rz_code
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
{(isCanceled == true ? "AND Fc.IsEbtal = 1" : "")}
{(isCanceled == false ? "AND Fc.IsEbtal = 0" : "")}";

        // Returns the query text only. Paging and ordering are left to the caller.
        return sql;
    }
}
