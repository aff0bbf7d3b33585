/*
 * Stores dated rate periods for contract types in HD_InsurRates. Writes bind entity property names
 * to the legacy column names, and GetSql aliases the columns back to the DTO property names for
 * reads. InsertAsync hands the generated identity back on the entity. GetAsync and GetAllAsync
 * share the same select and differ only in which optional filter they add. IsValidIntervalAsync
 * and IsValidEntityExistsAsync answer year-month range questions through COUNT(*) queries.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary
{
    internal sealed class ContractTypeDetailRepository : GenericRepository, IContractTypeDetailRepository
    {
        public ContractTypeDetailRepository(IConnectionContext connectionContext)
            : base(connectionContext)
        { }

        public async Task InsertAsync(ContractTypeDetail entity)
        {
            // Code is left out of the column list because the database generates it, and
            // SCOPE_IDENTITY reads back the identity made by this INSERT. RegDate takes its value
            // from the entity's RegDateLocal.
            string sql = @"INSERT INTO HD_InsurRates(
   RegDate,
   StartYearMonth,
   EndYearMonth,
   QtyHour,
   PersonelRate,
   EmployerRate,
   UnemploymentRate,
   QtyChild,
   MaxInsurAmount,
   MaxInsurRewrdAmount,
   Description,
   PercentOfTotal,
   TabulatedTax,
   CodeContractTypes,
   PremiumTaxExemption,
   ExemptionPart,
   ExemptionTotal,
   ExtWork,
   ShiftWork,
   HolidayWork,
   Absence,
   FridayWork,
   ExtWorkMult,
   ShiftWorkMult,
   HolidayWorkMult,
   AbsenceMult,
   FridayWorkMult) 
VALUES (
   @RegDateLocal,
   @StartYearMonth,
   @EndYearMonth,
   @QtyHour,
   @PersonnelInsuranceCoefficient,
   @EmployerInsuranceCoefficient,
   @UnemploymentInsuranceCoefficient,
   @QtyChild,
   @MaxDailyInsuranceAmount,
   @MaxNewYearRewardAmount,
   @Summary,
   @TaxPercentOfTotal,
   @TaxCalculationMethod,
   @ContractTypeCode,
   @PremiumTaxExemption,
   @ExemptionPart,
   @ExemptionTotal,
   @ExtWorkDividedBy,
   @ShiftWorkDividedBy,
   @HolidayWorkDividedBy,
   @AbsenceDividedBy,
   @FridayWorkDividedBy,
   @ExtWorkMultipliedBy,
   @ShiftWorkMultipliedBy,
   @HolidayWorkMultipliedBy,
   @AbsenceMultipliedBy,
   @FridayWorkMultipliedBy)
SET @Code = SCOPE_IDENTITY()";

            // Output binds @Code as an output parameter, and once the command has run Dapper
            // writes its value into entity.Code, so the caller sees the new key.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
                .Output(entity, x => x.Code));
        }

        public async Task UpdateAsync(ContractTypeDetail entity)
        {
            // RegDate is absent from the SET list, so the registration date written at insert is
            // never changed here.
            string sql = @"UPDATE HD_InsurRates
SET StartYearMonth = @StartYearMonth,
   EndYearMonth = @EndYearMonth,
   QtyHour = @QtyHour,
   PersonelRate = @PersonnelInsuranceCoefficient,
   EmployerRate = @EmployerInsuranceCoefficient,
   UnemploymentRate = @UnemploymentInsuranceCoefficient,
   QtyChild = @QtyChild,
   MaxInsurAmount = @MaxDailyInsuranceAmount,
   MaxInsurRewrdAmount = @MaxNewYearRewardAmount,
   Description = @Summary,
   PercentOfTotal = @TaxPercentOfTotal,
   TabulatedTax = @TaxCalculationMethod,
   CodeContractTypes = @ContractTypeCode,
   PremiumTaxExemption = @PremiumTaxExemption,
   ExemptionPart = @ExemptionPart,
   ExemptionTotal = @ExemptionTotal,
   ExtWork = @ExtWorkDividedBy,
   ShiftWork = @ShiftWorkDividedBy,
   HolidayWork = @HolidayWorkDividedBy,
   Absence = @AbsenceDividedBy,
   FridayWork = @FridayWorkDividedBy,
   ExtWorkMult = @ExtWorkMultipliedBy,
   ShiftWorkMult = @ShiftWorkMultipliedBy,
   HolidayWorkMult = @HolidayWorkMultipliedBy,
   AbsenceMult = @AbsenceMultipliedBy,
   FridayWorkMult = @FridayWorkMultipliedBy  
WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        public async Task DeleteAsync(int code)
        {
            // When no row has this code, the DELETE removes nothing, and the row count it returns
            // is ignored.
            string sql = $"DELETE FROM HD_InsurRates WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<ContractTypeDetailDto> GetAsync(long code)
        {
            string sql = GetSql(code);
            // When no row matches, QueryFirstOrDefaultAsync returns null rather than throwing.
            return await _connectionContext.QueryFirstOrDefaultAsync<ContractTypeDetailDto>(sql);
        }

        /// <summary>
        /// Without a contract type code every period of every type is returned. selectionCriteria,
        /// when given, is a WHERE clause applied over the rate columns of that list.
        /// </summary>
        public async Task<ResultSet<ContractTypeDetailDto>> GetAllAsync(int? contractTypeCode, string filter = null, string sort = null, int pageNo = -1, string? selectionCriteria = null)
        {
            // Only the contract-type filter is applied, so a null contractTypeCode leaves just
            // WHERE 1 = 1.
            string sql = GetSql(contractTypeCode: contractTypeCode);
            // The list is wrapped as derived table T, so the criteria can use the aliased DTO
            // names; for example, "WHERE TaxPercentOfTotal > 0" becomes SELECT * FROM (...) T
            // WHERE TaxPercentOfTotal > 0.
            if (!string.IsNullOrWhiteSpace(selectionCriteria))
                sql = $"SELECT * FROM ({sql}) T {selectionCriteria}";
            // The base method takes its arguments in the order filter, pageNo, sort, which differs
            // from this method's parameter order.
            return await base.GetAllAsync<ContractTypeDetailDto>(sql, filter, pageNo, sort);
        }

        public async Task<bool> IsValidEntityExistsAsync(int yearMonth, long wageRulingCode)
        {
            // Counts rate rows whose inclusive StartYearMonth..EndYearMonth range contains
            // yearMonth, joined to the wage ruling through its ContractType. For example,
            // yearMonth 202405 matches a row spanning 202401 to 202412.
            string sql = $@"SELECT COUNT(*) 
FROM HD_InsurRates N
INNER JOIN Hd_WageRuling R ON R.ContractType = N.CodeContractTypes      
WHERE StartYearMonth<={yearMonth}
   AND EndYearMonth>={yearMonth}
   AND R.Code = {wageRulingCode}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }


        public async Task<bool> IsValidIntervalAsync(int contractTypeCode, int startYearMonth, int endYearMonth, int? code = null)
        {
            // Counts other periods of the same type that overlap the new range in one of three
            // ways: the new start falls inside an existing period, the new end falls inside one,
            // or the new range encloses one. An existing period that encloses the new range is
            // caught by the first test. Bounds are inclusive, so a new 202406–202409 clashes with
            // an existing 202401–202406. When editing, passing code excludes the row itself so it
            // cannot clash with its own stored range.
            string sql = $@"SELECT COUNT(*) 
FROM HD_InsurRates WITH(NOLOCK) 
WHERE CodeContractTypes = {contractTypeCode} 
   AND ( 
           ({startYearMonth} >= StartYearMonth AND {startYearMonth} <= EndYearMonth) 
        OR ({endYearMonth} >= StartYearMonth AND {endYearMonth} <= EndYearMonth) 
        OR ({startYearMonth} <= StartYearMonth AND {endYearMonth} >= EndYearMonth) 
       )
   {(code.HasValue ? $" AND Code <> {code}" : "")}";

            // A count of zero means no overlap, so the interval is valid.
            return await _connectionContext.ExecuteScalarAsync<long>(sql) == 0;
        }

        public async Task<bool> HasLinkContractTypeAsync(int contractTypeCode)
        {
            // Returns true as soon as at least one rate row refers to the contract type.
            string sql = $"SELECT COUNT(*) FROM HD_InsurRates WHERE CodeContractTypes = {contractTypeCode}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        #region helper methods
        /// <summary>
        /// WHERE 1 = 1 lets each optional filter start with AND whether or not the other is
        /// present. ISNULL turns a missing TabulatedTax into 0 for TaxCalculationMethod. The
        /// aliases match the DTO property names that Dapper maps by.
        /// </summary>
        private string GetSql(long? code = null, int? contractTypeCode = null)
        {
            return $@"SELECT Code,
	RegDateLocal = RegDate,
	StartYearMonth,
	EndYearMonth,
	QtyHour,
	PersonnelInsuranceCoefficient = PersonelRate,
	EmployerInsuranceCoefficient = EmployerRate,
	UnemploymentInsuranceCoefficient = UnemploymentRate,
	QtyChild,
	MaxDailyInsuranceAmount = MaxInsurAmount,
	MaxNewYearRewardAmount = MaxInsurRewrdAmount,
	Summary = Description,
	TaxPercentOfTotal = PercentOfTotal,
	TaxCalculationMethod = ISNULL(TabulatedTax, 0),
	ContractTypeCode = CodeContractTypes,
	PremiumTaxExemption,
	ExemptionPart,
	ExemptionTotal,
	ExtWorkDividedBy = ExtWork,
	ShiftWorkDividedBy = ShiftWork,
	HolidayWorkDividedBy = HolidayWork,
	AbsenceDividedBy = Absence,
	FridayWorkDividedBy = FridayWork,
	ExtWorkMultipliedBy = ExtWorkMult,
	ShiftWorkMultipliedBy = ShiftWorkMult,
	HolidayWorkMultipliedBy = HolidayWorkMult,
	AbsenceMultipliedBy = AbsenceMult,
	FridayWorkMultipliedBy = FridayWorkMult
FROM HD_InsurRates
WHERE 1 = 1
   {(code.HasValue ? $"AND Code={code}" : "")}
   {(contractTypeCode.HasValue ? $"AND CodeContractTypes={contractTypeCode}" : "")}";
        }
        #endregion
    }
}
