/*
 * Reads and deletes wage ruling rows through Dapper on the shared connection context, and hands
 * paging, filtering and sorting of list queries to the inherited GetAllAsync. The main query
 * finds, for each personnel, workshop and treaty row, the latest ruling active in a given month
 * that has no wage receipt for that month. The HasLink methods count rulings that reference a
 * workshop, insurance job, education type, person or contract type, so callers can tell whether
 * that record is still in use. Other methods give the next ruling number and the list of ruling
 * types.
 */
using Dapper;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed partial class WageRulingRepository : GenericRepository, IWageRulingRepository
{

    /// <summary>
    /// Removes the ruling with this Code; when no row matches, nothing is deleted and no error is
    /// raised.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE FROM Hd_WageRuling WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<ResultSet<WageRulingDto>> GetAllNoneWageReceiptAsync(int year, int month, long? workshopCode, long? serviceLocationCode, string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = -1, string? fields = null)
    {
        // Sorts by personnel name when the caller gives no sort.
        sort ??= "PersonnelName";

        // Builds a yyyyMM number so it can be compared with the first six digits of dates; month 7
        // of 1402 is padded to "07", giving 140207.
        int YearMonth = (year.ToString() + month.ToString().PadLeft(2, '0')).ToInt(-1);

        // RANK partitions by personnel, workshop and treaty row, newest ActiveDate first and then
        // the highest Code, so RankA = 1 keeps the latest ruling active in the month. A ruling
        // counts as active when its ActiveDate, with slashes removed and cut to yyyyMM, is at most
        // YearMonth (e.g. '1402/03/15' gives 140203 <= 140207), and its FinishDate is null or not
        // earlier. Ranking comes before the receipt filter, so if the latest ruling already has a
        // receipt, no older ruling in that partition takes its place. The location, workshop and
        // selection filters are added only when a value is given.
        var sql =
$@"SELECT * FROM 
( 
   SELECT 
       RankA = RANK() OVER(PARTITION BY CodePersonel,WorkShop,TreatyRowCode ORDER BY activedate DESC, R.Code DESC),
       Code = R.Code,
       PersonnelCode = CodePersonel,
       PersonnelName = R.Name,
       GenderName = 
           CASE 
               WHEN Sexuality = 1 THEN N'خانم' 
               WHEN Sexuality = 2 THEN N'آقا'
               ELSE ''
           END,
       RegDateLocal = RegDate,
       RulingNumber = RulingNo,
       ContractCode = ContractType,
       ContractName = ContractTypeName,
       FromDateLocal = ActiveDate,
       ToDateLocal = FinishDate,
       MaritalStatus = MarridState,
	    EducationTypeCode = Education,
       EducationTypeName = EjUcationName,
	    OrganizationalPositionCode = Position,
       OrganizationalPositionName = PositionName,
	    InsuranceJobCode = CodeJob,
       InsuranceJobName = InsurName,
	    ChildrenCount = QtyChildren,
	    WorkshopCode = WorkShop,
       WorkshopName = NameWorkShop,
	    ServiceLocationCode = CostCenter,
       ServiceLocationName = NameCostCenter,
	    BaseAmount,
	    BaseYearsAmount,
	    ChildrensAmount,
       MarriageAmount,
	    CouponAmount,
	    HousingAmount,
	    TransferAmount,
	    BadWeatherAmount,
       WorkPlaceExtAmount,
       BadWorkConditionAmount,
       AbsorbAmount,
       AmountHour ,
       EtcExtAmount1,
       EtcExtAmount2,
       EtcExtAmount3,
       EtcExtAmount4,
       EtcExtAmount5,
       EtcExtAmount6,
       EtcExtAmount7,
       EtcExtAmount8,
       FieldOfStudy,
	    NationalCode = CodeMelli,
       BirthDate = BirthDate,
	    BirthPlace = BirthPlace,
       FatherName = FtName,
	    BirthCertificateNumber = CASE WHEN PassNo = '-1' THEN '' ELSE PassNo END,
       BirthCertificatePlace = PassRegPlace,
       Summary = R.Description,
       PersonnelNumber = CodeMoadelPer,
       EmploymentTypeCode = CodeTypeRuling,
       EmploymentTypeName = Tr.Description,
       SumRuling = SumTotal,
       TreatyRowCode,
       TreatyRowName = Py.Name,
       ProjectAccountCode = ProjectCode,
       ProjectAccountName = Pr.Name,
       ProjectAccountId = Pr.Id
   FROM V_Hd_WageRuling R 
   LEFT JOIN Hd_TypesRuling Tr ON R.CodeTypeRuling = Tr.Code  
   LEFT JOIN TreatyRow Py ON Py.Code = R.TreatyRowCode
   LEFT JOIN Tbltafzili Pr ON Pr.Code = R.ProjectCode
   WHERE 1=1
       AND SUBSTRING(REPLACE(ActiveDate,'/',''),1,6) <= @YearMonth
       AND CASE 
               WHEN NOT FinishDate IS NULL THEN SUBSTRING(REPLACE(FinishDate,'/',''),1,6) 
               ELSE @YearMonth
           END >= @YearMonth
)T 
WHERE RankA = 1
  AND Code NOT IN (SELECT RulingCode FROM Hd_WageRecipt WHERE YearMonth = {YearMonth})
  {(serviceLocationCode.HasValue ? $" AND ServiceLocationCode = {serviceLocationCode}" : "")}
  {(workshopCode.HasValue ? $" AND WorkshopCode = {workshopCode}" : "")}
  {(selectionCriteria.IsNotEmpty() ? "AND Code IN (" + ToCodeList(selectionCriteria) + ")" : "")}";

        // YearMonth is bound to @YearMonth in the inner query, while the receipt subquery takes
        // the same value written into the text.
        return await GetAllAsync<WageRulingDto>(sql, filter, pageNo, sort,fields, new { YearMonth });
    }

    /// <summary>
    /// True when at least one ruling references the workshop; the next four methods test other
    /// columns in the same way.
    /// </summary>
    public async Task<bool> HasLinkWorkshopAsync(long workshopCode)
    {
        var sql =
$@"SELECT COUNT(*) FROM Hd_WageRuling WHERE Workshop = {workshopCode}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0;
    }

    public async Task<bool> HasLinkInsuranceJobAsync(int insuranceJobCode)
    {
        var sql =
$@"SELECT COUNT(*) FROM Hd_WageRuling WHERE CodeJob = {insuranceJobCode}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0; ;
    }

    public async Task<bool> HasLinkEducationTypeAsync(short educationTypeCode)
    {
        var sql =
$@"SELECT COUNT(*) FROM Hd_WageRuling WHERE Education = {educationTypeCode}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0; ;
    }

    public async Task<bool> HasLinkPersonnelAsync(long correspondentCode)
    {
        var sql =
$@"SELECT COUNT(*) FROM Hd_WageRuling WHERE CodePersonel = {correspondentCode}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0; ;
    }

    public async Task<bool> HasLinkContractTypeAsync(int contractTypeCode)
    {
        var sql =
$@"SELECT COUNT(*) FROM Hd_WageRuling WHERE ContractType = {contractTypeCode}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0; ;
    }

    /// <summary>
    /// Takes the highest RulingNo after dbo.GetNumeric and a cast to bigint, then adds one; with
    /// converted numbers 5 and 12 it returns 13, and with no rows ISNULL turns the max into 0,
    /// giving 1.
    /// </summary>
    public async Task<long> GetMaxRulingNumberAsync()
    {
        var sql = "SELECT ISNULL(MAX(CAST(dbo.GetNumeric(RulingNo) as bigint)),0)+1 FROM Hd_WageRuling ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// Returns ruling types as Code/Name pairs, with Description used as Name; search matches Code
    /// or Name, and the sort is built from selectedCode.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetWageRulingTypeAsync(string search = null, string selectedCode = null)
    {
        var sortCombo = GetSortCombo(selectedCode, "Name", "Code");
        var filterCombo = GetFilterCombo(search: search, ("Code"), ("Name"));

        string sql = @"SELECT Code,Name = Description FROM Hd_TypesRuling";

        return await GetAllAsync<CodeNameModel>(sql, filterCombo, 1, sortCombo);
    }

    /// <summary>
    /// Splits on commas, trims entries and drops empty ones, then turns each entry into its parsed
    /// number or NULL, so only numbers or NULL reach the IN list; " 12, x,,7" becomes "12,NULL,7".
    /// </summary>
    private static string ToCodeList(string? selectionCriteria)
    {
        return string.Join(",", (selectionCriteria ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(item => long.TryParse(item, out var value) ? value.ToString() : "NULL"));
    }

    /// <summary>
    /// Gets the translated text for a key and doubles single quotes so the text can sit inside a
    /// SQL string literal; a missing translation gives null.
    /// </summary>
    private string? SqlText(string key)
    {
        return _translate.GetValue(key)?.Replace("'", "''");
    }
}
