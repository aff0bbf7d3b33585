/*
 * Reads and writes wage receipts through the connection context inherited from GenericRepository,
 * with Dapper binding parameters. Writes go through two stored procedures and one batched tax
 * update. List queries start from the SELECT in GetSql, and GetFilteredSql appends AND clauses to
 * its WHERE 1=1. The base class's GetAllAsync then applies filter, sort and paging, and
 * DailyAmount is worked out in C# afterwards. The summary-form queries take the receipts listed in
 * Hd_SummeryDetail for one summary code and build amount sums from caller-supplied column names,
 * bracketed by QuoteName.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

/// <summary>
/// Registered against IWageReceiptRepository; every method here shares _connectionContext from the
/// base class, so calls run on whatever connection and transaction that context holds.
/// </summary>
internal sealed class WageReceiptRepository : GenericRepository, IWageReceiptRepository
{
    /// <summary>
    /// Supplies the localized labels that GetPersonnelInfoBySummaryFormAsync writes into its
    /// ServiceLocationStateName CASE.
    /// </summary>
    private readonly ITranslate _translate;
    public WageReceiptRepository(IConnectionContext connectionContext,ITranslate translate) : base(connectionContext)
    {
        _translate = translate;
    }

    /// <summary>
    /// Runs the calculation procedure for one ruling, month, workshop and type. The four @ names
    /// are filled from WageReceipt properties through DynamicParameters(entity), so renaming those
    /// properties breaks the call. round is an int, so interpolating it as the fifth argument
    /// yields only digits.
    /// </summary>
    public async Task InsertAsync(WageReceipt entity,int round)
    {
        var sql = @$"EXECUTE Sp_Hd_CalculateFish 
        @WageRulingCode
       ,@YearMonth
       ,@WorkshopCode
       ,@TypeCode
       ,{round}";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Because an IEnumerable is passed as the parameter object, Dapper runs the UPDATE once per
    /// entity, binding that entity's CalculatedTaxAmount and Code; an empty sequence runs nothing.
    /// </summary>
    public async Task UpdateCalculatedTaxAsync(IEnumerable<WageReceipt> entities)
    {
        var sql = @"UPDATE Hd_WageRecipt SET 
   CalculatedTaxAmount = @CalculatedTaxAmount
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, entities);
    }

    /// <summary>
    /// code is a long, so the interpolated procedure argument is plain digits.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = @$"EXECUTE Sp_Hd_DeleteFish {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// GetSql(code) adds an R.Code filter; QueryFirstOrDefaultAsync returns the first matching row,
    /// or null when the code does not exist.
    /// </summary>
    public async Task<WageReceiptDto?> GetAsync(long code)
    {
        var sql = GetSql(code);

        var result = await _connectionContext.QueryFirstOrDefaultAsync<WageReceiptDto>(sql);

        if (result == null)
            return null;

        // The SQL returns DailyAmount as 0, so it is computed here as BaseAmount over QtyDayWork.
        // Math.Round on decimal rounds halves to even: 3,100,000 over 31 days gives 100,000, and 5
        // over 2 gives 2. Zero days gives 0 instead of dividing by zero.
        result.DailyAmount = result.QtyDayWork == 0 ? 0
                                                    : Math.Round(result.BaseAmount.ToDecimal() / result.QtyDayWork).ToLong();

        return result;

    }


    /// <summary>
    /// Builds the filtered SQL, including the optional selectionCriteria code list, and passes
    /// filter, page, sort and fields on to the base paging query.
    /// </summary>
    public async Task<ResultSet<WageReceiptDto>> GetAllAsync(
        long? treatyRowCode = null,
        long? serviceLocationCode = null,
        long? workshopCode = null,
        long? projectAccountCode = null,
        int? year = null,
        int? month = null,
        long? fromPersonnelCode = null,
        long? toPersonnelCode = null,
        DateTime? fromDate = null,
        DateTime? todate = null,
        string? filter = null,
        string? sort = null,
        int pageNo = -1,
        string? selectionCriteria = null,
        string? fields = null)
    {
        var sql = GetFilteredSql(treatyRowCode
                               , serviceLocationCode
                               , workshopCode
                               , projectAccountCode
                               , year
                               , month
                               , fromPersonnelCode
                               , toPersonnelCode
                               , fromDate
                               , todate
                               , selectionCriteria);

        var result = await GetAllAsync<WageReceiptDto>(sql, filter, pageNo, sort, fields);

        // Applies the same DailyAmount rule as GetAsync to each row of the returned page only.
        foreach (var item in result.Result)
            item.DailyAmount = item.QtyDayWork == 0 ? 0
                                                    : Math.Round(item.BaseAmount.ToDecimal() / item.QtyDayWork).ToLong();


        return result;
    }

    /// <summary>
    /// Uses the same filters as GetAllAsync except selectionCriteria, and hands the SQL to the base
    /// GetActionFooterAsync together with the requested actionFooter and filter.
    /// </summary>
    public async Task<WageReceiptActionDto> GetActionAsync(
        long? treatyRowCode,
        long? serviceLocationCode,
        long? workshopCode,
        long? projectAccountCode,
        int? year,
        int? month,
        long? fromPersonnelCode,
        long? toPersonnelCode,
        DateTime? fromDate,
        DateTime? todate,
        string actionFooter,
        string? filter = null)
    {
        var sql = GetFilteredSql(treatyRowCode
                               , serviceLocationCode
                               , workshopCode
                               , projectAccountCode
                               , year
                               , month
                               , fromPersonnelCode
                               , toPersonnelCode
                               , fromDate
                               , todate);

        return await GetActionFooterAsync<WageReceiptActionDto>(actionFooter, sql, filter);

    }

    /// <summary>
    /// yearMonth is matched as one integer, in the year-then-two-digit-month form that
    /// GetFilteredSql builds.
    /// </summary>
    public async Task<long> GetCountAsync(int yearMonth)
    {
        var sql = @$" SELECT COUNT(*) 
   FROM Hd_WageRecipt 
  WHERE YearMonth = {yearMonth}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Since YearMonth is year digits followed by a two-digit month, a numeric greater-than also
    /// catches months in later years. Any count above zero means the ruling already has a receipt
    /// after yearMonth.
    /// </summary>
    public async Task<bool> HasNextMonthWageReceiptAsync(long wageRulingCode, int yearMonth)
    {
        var sql = @$" SELECT COUNT(*) 
   FROM Hd_WageRecipt W
  INNER JOIN Hd_WageRuling R ON R.Code = W.RulingCode
  WHERE R.Code = {wageRulingCode} 
    AND W.YearMonth > {yearMonth} ";

        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return result > 0;
    }

    /// <summary>
    /// Returns true as soon as at least one receipt references the ruling, whatever its month.
    /// </summary>
    public async Task<bool> HasLinkWageRulingAsync(long wageRulingCode)
    {
        var sql = $"SELECT COUNT(*) FROM Hd_WageRecipt WHERE RulingCode = {wageRulingCode}";

        var result = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return result > 0;
    }

    /// <summary>
    /// The codes are longs placed into the IN list through the Join helper with commas, so the list
    /// holds only numbers. Names come from TarafHV, and a receipt whose personnel row is missing is
    /// dropped by the inner join.
    /// </summary>
    public async Task<IEnumerable<WageReceiptLiteDto>> GetLiteListAsync(IEnumerable<long> codes)
    {
        string sql = @$"SELECT R.Code
      ,WorkshopCode = WorkShop
      ,TotalAmount
      ,PersonnelName = P.FullNameFamil
      ,PersonnelCode = CodePersonel
      ,YearMonth
      ,WageRulingCode = RulingCode
  FROM V_Hd_WageRecipt R
 INNER JOIN TarafHV P ON P.Code = R.CodePersonel 
 WHERE R.Code IN ({codes.Join(",")})";

        return await _connectionContext.QueryAsync<WageReceiptLiteDto>(sql);
    }

    /// <summary>
    /// Returns one row per receipt linked to the summary form, shaped for the tax report. Many
    /// report columns are fixed literals, and others fall back to a default through ISNULL.
    /// IncContinuousCash subtracts WelfareAmount from IncContinuous, so 50,000,000 and 2,000,000
    /// give 48,000,000. A receipt missing its person, personnel, ruling or cost center row is left
    /// out by the inner joins.
    /// </summary>
    public async Task<ResultSet<TaxReceiptDetailDto>> GetTaxDiskDetailAsync(long summaryFormCode,string? filter =null,string? sort =null, int pageNo=-1)
    {

        string sql = @$"SELECT 
   NationalCode = t.CodeMelli,
   PaymentType = 1,
   ServiceLocationState = ISNULL(C.State,1),
   ExceptionTypeCode = ISNULL(wru.ExceptionTypeCode,1),
   CurrencyType = 84,
   CurrencyExchangeAmount = 1,
   IncContinuousCash = ISNULL(IncContinuous,0) - ISNULL(WelfareAmount,0),
   IncContinuousCashNoTax = 0,
   HousingState = ISNULL(wru.HousingState,1),
   DecHousingAmount = 0,
   TransportState = ISNULL(wru.TransportState,1),
   DecTransportAmount = 0,
   IncContinuousNonCash = 0,
   IncContinuousNonCashNoTax = 0,
   Fee = Wr.AmountHour,
   ResearchContractAmount = 0,
   wr.ExtWorkAmount,
   Wr.TripAmount,
   wr.MissionAmount,
   MeritPayAmount = 0,
   wr.RewardAmount,
   EndYearRewardAmount = 0,
   Wr.NewYearRewardAmount,
   TerminationRewardAmount = 0,
   LayoffDamageAmount = 0,
   SeveranceCompensationAmount = 0,
   UnUsedLeavesAmount = 0,
   Wr.YearsAmount,
   IncNoContinuousCash = ISNULL(IncGrossNoContinuous,0),
   IncNoContinuousCashNoTax = 0,
   IncNoContinuousNonCash = 0,
   IncNoContinuousNonCashNoTax = 0,
   HealthInsurance = PayableInsurance,
   LifeInsurance = LifeInsurance,
   SumAmount = Wr.TotalAmount,
   ReceiptCode = Wr.Code,
   Wr.TuitionAmount,
   Wr.StandByAmount,
   Wr.WelfareAmount,
   Wr.EffortAmount
 FROM V_Hd_WageRecipt Wr
 INNER JOIN TarafH T ON Wr.CodePersonel = T.code
 INNER JOIN Ed_Personel P ON P.Code = Wr.CodePersonel
 INNER JOIN Hd_WageRuling as wru on wr.RulingCode = wru.Code
 INNER JOIN HD_CostCenter C ON C.Code = Wr.CostCenter
 WHERE Wr.Code IN(
                   SELECT CodeRecipt 
                     FROM Hd_SummeryDetail 
                    WHERE CodeSummery = {summaryFormCode}
                 )";

        // Paging, sorting and filtering are delegated to the base GetAllAsync.
        return await GetAllAsync<TaxReceiptDetailDto>(sql,filter,pageNo,sort);
    }

    public async Task<ResultSet<WageReceiptPersonnelDto>> GetPersonnelInfoBySummaryFormAsync(long summaryFormCode,IEnumerable<string>? fields = null, string? filter = null,string? sort=null,int pageNo=-1)
    {
        // Each requested column becomes ISNULL(Wr.[name],0), so a NULL amount adds zero to the
        // sum. When fields is null, both MonthlyAmount and the DailyAmount numerator become the
        // literal 0.
        fields = fields?.Select(x => $"ISNULL(Wr.{QuoteName(x)},0)");

        // In each translated label, single quotes are doubled so it stays inside its N'' literal;
        // state 1 and any unlisted state both get the Normal label. DailyAmount is the summed
        // fields minus BaseYearsAmount, divided by QtyDayWork and rounded: 3,100,000 minus 310,000
        // over 31 days gives 90,000. City and position are LEFT joins, so receipts lacking them
        // remain.
        var sql = @$"SELECT 
   Wr.YearMonth, 
   Nationality = 1,
   DataType = 1,
   NationalCode = T.CodeMelli,
   FirstName = t.Name,
   LastName = t.Famil,
   MobileNo = T.MobileNo,
   Country = ISNULL(T.CountryCode,103),
   EducationTypeName = Ed.Name,
   EducationTypeCode = wru.Education,
   EducationTypeTaxEquivalentCode = ISNULL(Ed.TaxCode,2),
   OrganizationalPositionName = Op.Name,
   InsuranceNumber = P.InsureNo,
   PersonnelStateCode = wr.EmployeeState,
   PostalCode = T.CodePosti,
   t.Address,
   StartDateLocal = wru.ActiveDate,
   EndDateLocal = wru.FinishDate,
   ContractTypeName = Ct.Name ,
   ContractTypeCode = wru.ContractType,
   ContractTypeTaxEquivalentCode = ISNULL(ct.TaxEquivalentCode,1),
   ServiceLocationCityName = s.Name,
   ServiceLocationState = ISNULL(c.State,1),
   ServiceLocationStateName = 
       CASE 
           WHEN c.State = 1 THEN N'{_translate.Normal?.Replace("'", "''")}'
           WHEN c.State = 2 THEN N'{_translate.GetValue("مناطق کمتر توسعه یافته")?.Replace("'", "''")}'
           WHEN c.State = 3 THEN N'{_translate.GetValue("مناطق آزاد تجاری")?.Replace("'", "''")}'
           ELSE N'{_translate.Normal?.Replace("'", "''")}'
       END, 
   FatherName = P.FtName,
   BirthCertificateNumber = P.PassNo,
   BirthCertificatePlace = P.PassRegPlace,
   BirthDateLocal = T.BirthDate,
   PersonnelStartDateLocal = P.StartDate,
   PersonnelEndDateLocal = P.EndDate,
   PersonnelGender = P.Sexuality,
   InsuranceJobCode = J.CodeInsur,
   InsuranceJobName = J.Name,
   TotalInsuranceAssignedAmount = Wr.RealInsureAssignedAmount,
   TotalIncAmount = Wr.TotalIncPrice,
   Wr.InsureAmountPer,
   Wr.QtyDayWork,
   MarriageAmount=IsNull(Wr.MarriageAmount,0),
   BaseYearsAmount=IsNull(Wr.BaseYearsAmount,0),
   BaseYearsAmountDay=CASE WHEN ISNULL(QtyDayWork,0) = 0 THEN 0 ELSE Round(IsNull(Wr.BaseYearsAmount,0) / Wr.QtyDayWork,0) END,
   WorkshopCode = Wr.WorkShop,
   DailyAmount = CASE WHEN ISNULL(QtyDayWork,0) = 0 THEN 0 ELSE ROUND(({(fields != null ? fields.Join("+") : 0)} - IsNull(Wr.BaseYearsAmount,0))/QtyDayWork,0) END,
   MonthlyAmount = {(fields != null ? fields.Join("+") : 0)},
   wru.InsuranceType,
   EmailAddress = t.Email,
   RulingTypeCode = wru.CodeTypeRuling
FROM V_Hd_WageRecipt as Wr
INNER JOIN [dbo].[TarafHV] as t on wr.CodePersonel = t.code
INNER JOIN Hd_WageRuling as wru on wr.RulingCode = wru.Code
INNER JOIN Ed_Personel as p on p.Code = wr.CodePersonel
INNER JOIN Hd_ContractTypes as ct on ct.Code = wru.ContractType
INNER JOIN HD_CostCenter as c on c.Code = wru.CostCenter
INNER JOIN HD_Education Ed ON Ed.Code = wru.Education
INNER JOIN Hd_InsurJobs J ON J.Code = wru.CodeJob
LEFT JOIN Gn_Shahr as s on s.Code = c.CityId
LEFT JOIN HD_OrganizationalPosition as Op on Op.Code = wru.Position
WHERE Wr.Code IN(
   SELECT CodeRecipt 
   FROM Hd_SummeryDetail 
   WHERE CodeSummery = {summaryFormCode}
   )";

        // Paging, sorting and filtering go through the base GetAllAsync, with no field selection.
        return await GetAllAsync<WageReceiptPersonnelDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Groups the form's receipts by workshop, name, correspondent, address and month.
    /// QueryFirstOrDefaultAsync returns only the first group, so a form that spans several
    /// workshops or months yields just one of them. fields must not be null here, and the columns
    /// carry no table prefix.
    /// </summary>
    public async Task<WageReceiptWorkshopDto> GetWorkshopInfoBySummaryFormAsync(long summaryFormCode,IEnumerable<string> fields)
    {
        // Wraps each column as ISNULL([name],0); the result feeds both TDailyAmount and
        // TMonthlyAmount. TDailyAmount is a sum of per-receipt rounded daily amounts, not the
        // total divided by total days.
        fields = fields.Select(x => $"ISNULL({QuoteName(x)},0)");
        
        var sql = $@"SELECT 
   YearMonth,
   WorkshopCode = WorkShop,
   WorkshopName = NameWorkShop,
   WorkshopCorrespondentName = P.FullNameFamil,
   WorkshopAddress = R.Address,
   ReceiptCount = COUNT(R.Code),
   TQtyDayWork = SUM(QtyDayWork),
   TTotalIncAmount = SUM(TotalIncPrice),
   TTotalInsuranceAssignedAmount = SUM(RealInsureAssignedAmount),
   TInsureAmountPer = SUM(InsureAmountPer),
   TInsureAmountWork = SUM(InsureAmountWork),
   TBaseYearsAmount = SUM(BaseYearsAmount),
   TMarriageAmount = SUM(MarriageAmount),
   TUnemploymentInsureAmount = SUM(UnemploymentInsureAmount),
   TDailyAmount = SUM(CASE WHEN ISNULL(QtyDayWork,0) = 0 THEN 0 ELSE ROUND(({fields.Join("+")} - BaseYearsAmount)/QtyDayWork,0) END),
   TMonthlyAmount = SUM({fields.Join("+")})
FROM V_Hd_WageRecipt R
INNER JOIN HD_Workshop W ON W.Code= R.WorkShop
INNER JOIN TarafHV P ON P.Code=W.Responsible 
WHERE R.Code IN (
   SELECT CodeRecipt 
   FROM Hd_SummeryDetail 
   WHERE CodeSummery = {summaryFormCode}
) 
GROUP BY NameWorkShop,P.FullNameFamil,R.address,YearMonth,WorkShop";

        return await _connectionContext.QueryFirstOrDefaultAsync<WageReceiptWorkshopDto>(sql);
    }

    /// <summary>
    /// field chooses which receipt column is reported as Amount, bracketed by QuoteName. The base
    /// query receives no filter and page 0.
    /// </summary>
    public async Task<ResultSet<WageReceiptBankDto>> GetBankInfoBySummaryFormAsync(long summaryFormCode,string field)
    {
        var sql = @$"SELECT 
   Amount = w.{QuoteName(field)},
   AccountNumber = p.AccountNo,
   CalculatedTaxAmount
FROM V_Hd_WageRecipt W 
INNER JOIN Ed_Personel P ON P.Code = W.CodePersonel 
WHERE W.Code IN (
   SELECT CodeRecipt 
   FROM Hd_SummeryDetail 
   WHERE CodeSummery = {summaryFormCode}
)";

        return await GetAllAsync<WageReceiptBankDto>(sql, null, 0);
    }

    /// <summary>
    /// Each non-null argument appends one AND clause to GetSql's WHERE 1=1, so any combination
    /// works, and with all null every receipt is returned.
    /// </summary>
    private string GetFilteredSql(
        long? treatyRowCode = null,
        long? serviceLocationCode = null,
        long? workshopCode = null,
        long? projectAccountCode = null,
        int? year = null,
        int? month = null,
        long? fromPersonnelCode = null,
        long? toPersonnelCode = null,
        DateTime? fromDate = null,
        DateTime? toDate = null,
        string? selectionCriteria = null)
    {
        // string.Concat treats a null month as empty, and PadLeft turns month 7 into "07", so year
        // Y with month 7 becomes Y followed by 07. The value is only used when both parts are
        // given.
        var yearMonth = string.Concat(year, month?.ToString().PadLeft(2, '0')).ToInt();

        string sql = GetSql();

        if (treatyRowCode != null)
            sql += $" AND TreatyRowCode = {treatyRowCode}";

        if (serviceLocationCode != null)
            sql += $" AND CostCenter = {serviceLocationCode}";

        if (workshopCode != null)
            sql += $" AND WorkShop = {workshopCode}";

        if (projectAccountCode != null)
            sql += $" AND R.ProjectCode = {projectAccountCode}";     
        
        // With only a year, the first four characters of YearMonth are compared, which assumes a
        // four-digit year. SQL Server converts the substring to int for the comparison.
        if (year != null && month == null)
            sql += $" AND SubString(cast(YearMonth as nvarchar),1,4) = {year}";

        // With only a month, characters five and six are compared; implicit int conversion makes
        // '07' equal 7.
        if (year == null && month != null)
            sql += $" AND SubString(cast(YearMonth as nvarchar),5,2) = {month}";

        if (year != null && month != null)
            sql += $" AND YearMonth = {yearMonth}";

        if (fromPersonnelCode != null)
            sql += $" AND CodePersonel >= {fromPersonnelCode}";

        if (toPersonnelCode != null)
            sql += $" AND CodePersonel <= {toPersonnelCode}";

        if (fromDate != null)
            sql += $" AND RegDate >= {fromDate.GetSystemDateToSql()}";

        // Moving the end date to 23:59 keeps receipts registered during that last day. fromDate
        // goes through the date-only formatter, while this bound uses the date-time one.
        if (toDate != null)
            sql += $" AND RegDate <= {toDate.Value.AddHours(23).AddMinutes(59).GetSystemDateTimeToSql()}";

        // A null selectionCriteria adds no clause. A value that IsEmpty reports as empty, or one
        // that yields no codes, becomes IN (-1), which matches only a receipt coded -1.
        if (selectionCriteria != null)
            sql += $" AND R.Code IN ({(!selectionCriteria.IsEmpty() ? ToCodeList(selectionCriteria) : "-1")})";

        return sql;
    }

    /// <summary>
    /// Splits on commas, trims, and drops empty entries, then reformats each through long.Parse so
    /// only canonical digits reach the SQL. " 5, ,7 " gives "5,7" and ",," gives "-1". A
    /// non-numeric entry throws FormatException, and an out-of-range one throws OverflowException.
    /// </summary>
    private static string ToCodeList(string codes)
    {
        var values = codes.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                          .Select(x => long.Parse(x, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture))
                          .ToList();

        return values.Count > 0 ? string.Join(",", values) : "-1";
    }

    /// <summary>
    /// Brackets an identifier and doubles any closing bracket, so a]b becomes [a]]b] and stays one
    /// column name.
    /// </summary>
    private static string QuoteName(string name)
    {
        return $"[{name.Replace("]", "]]")}]";
    }

    /// <summary>
    /// The base list and detail SELECT ends in WHERE 1=1 so callers can append AND clauses.
    /// DailyAmount = 0 is a placeholder that GetAsync and GetAllAsync overwrite. A non-null code
    /// adds an R.Code filter.
    /// </summary>
    private string GetSql(long? code = null)
    {
        return @"SELECT 
   R.Code,
   PersonnelName = P.FullNameFamil,
   PersonnelCode = CodePersonel,
   PersonnelNumber = CodeMoadelPer,
   PersonnelEquivalentCode = DocumentNo,
   PersonnelNationalCode,
   ServiceLocationCode = CostCenter,
   ServiceLocationName = NameCostCenter,
   WorkshopCode = WorkShop,
   WorkshopName = NameWorkShop,
   TotalAmount,
   BaseAmount,
   BaseYearsAmount,
   ChildrensAmount,
   MarriageAmount,
   CouponAmount,
   HousingAmount,
   TransferAmount,
   BadWeatherAmount,
   BadWorkConditionAmount,
   WorkPlaceExtAmount,
   ExtWorkAmount,
   ExtWorkCount,
   AbsorbAmount,
   AssistAmount,
   DeductionsAmount,
   AbsencePenaltyAmount,
   QtyDayWork,
   YearMonth,
   InsureAmountWork,
   InsureAmountPer,
   TaxAssignedAmount,
   TaxAmount,
   CalculatedTaxAmount,
   InsurAssignedAmount,
   EtcExtAmount1,
   EtcExtAmount2,
   EtcExtAmount3,
   EtcExtAmount4,
   EtcExtAmount5,
   EtcExtAmount6,
   EtcExtAmount7,
   EtcExtAmount8,
   EtcExtAmount11,
   EtcExtAmount12,
   EtcExtAmount13,
   EtcExtAmount14,
   EtcExtAmount15,
   EtcExtAmount16,
   EtcExtAmount17,
   EtcExtAmount18,
   RewardAmount,
   ShiftWorkAmount,
   ShiftWorkCount,
   HolidayWorkAmount,
   HolidayWorkCount,
   UnemploymentInsureAmount,
   HousingPayment,
   QtySickLeave,
   RoundAmount,
   LastMonthRoundAmount,
   CreditorAmount,
   TripAmount,
   LoanInstallment,
   MissionAmount,
   AbsenceDays,
   InsuranceSubsidiaryAccountCode = CodeMoainCompanyInsure,
   InsuranceSubsidiaryAccountName,
   InsuranceDetailAccountCode = CodeTasfzilCompanyInsure,
   InsuranceDetailAccountName,
   PersonnelDetailAccountCode = R.Hesab_No,
   PersonnelDetailAccountName,
   WorkshopDetailAccountCode = AccDlCode,
   WorkshopDetailAccountName ,
   ServiceLocationDetailAccountCode = R.CodeTafzil,
   ServiceLocationDetailAccountName,
   ExtWorkAssignedAmount,
   AmountHour,
   QtyHourWork,
   NoContinuousTaxAssigned,
   ContinuousTaxAssigned,
   TaxCompanySubsidiaryAccountCode = CodeMoainCompanyTax,
   TaxCompanySubsidiaryAccountName,
   TaxCompanyDetailAccountCode = CodeTafzilCompanyTax,
   TaxCompanyDetailAccountName,
   ProjectAccountCode = R.ProjectCode,
   R.TreatyRowCode,
   TreatyRowInsuranceDetailAccountCode,
   ServiceLocationTaxDetailAccountCode,
   FridayWorkCount,
   FridayWorkAmount,
   LoanRemain,
   SupplementaryInsurance,
   LifeInsurance,
   PayableInsurance,
   NewYearRewardAmount,
   YearsAmount,
   TaxAssignedNewYearRewardAmount,
   EtcAdvantages = ISNULL(EtcAdvantages,0),
   DailyAmount = 0,
   IncContinuous = ISNULL(IncContinuous,0),
   IncNoContinuous = ISNULL(IncNoContinuous,0),
   IncGrossNoContinuous = ISNULL(IncGrossNoContinuous,0),
   NetTotalAmount,
   TuitionAmount,
   StandByAmount,
   WelfareAmount,
   EffortAmount
FROM V_Hd_WageRecipt R
INNER JOIN TarafHV P On P.Code=R.CodePersonel
WHERE 1=1
" + (code != null ? $"AND R.Code={code}" : "");
    }
}
