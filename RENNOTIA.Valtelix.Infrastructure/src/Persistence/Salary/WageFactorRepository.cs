/*
 * Reads and updates wage factor rows in HD_RevenueTypes through Dapper, using the connection
 * context inherited from GenericRepository. Every read starts from GetSql, a shared SELECT that
 * left-joins Tblmoain and renames columns to DTO property names. Each read then adds its own
 * WHERE, and list reads pass the SQL to the inherited paging GetAllAsync. UpdateAsync always
 * writes Priority and the receipt-print flag. It then appends the column assignments
 * GetFieldsUpdate chooses from the factor's Latin name, type and IsAmount flag.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

/// <summary>
/// Queries run on the _connectionContext field that the primary-constructor argument passes to
/// GenericRepository.
/// </summary>
internal sealed class WageFactorRepository(IConnectionContext connectionContext)
    : GenericRepository(connectionContext), IWageFactorRepository
{
    public async Task UpdateAsync(WageFactor entity)
    {
        // The stored numeric Type is cast to the enum, so a value with no enum member falls
        // through to the common rules only.
        var fieldsUpdate = GetFieldsUpdate((WageFactorType)entity.Type, entity.LatinName, entity.IsAmount);

        // The comma before the extra assignments is added only when GetFieldsUpdate returns
        // something. For example, a Status factor whose Latin name has no EtcExtAmount gets no
        // assignments, so only Priority and IsInReciptPrint are set.
        var sql = $@"UPDATE HD_RevenueTypes
   SET Priority = @Priority
      ,IsInReciptPrint  = @IsReceiptPrint
      {(fieldsUpdate.IsNotEmpty() ? $",{fieldsUpdate}" : "")}
 WHERE Code = @Code";

        // Parameter names come from the entity's property names, so every @name used in
        // GetFieldsUpdate must match a WageFactor property, such as SubsidiaryAccountCode.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task<WageFactorDto?> GetAsync(short code)
    {
        // The short code is written into the SQL as a number, while GetByLatinNameAsync binds its
        // string through a @LatinName parameter instead.
        var sql = $@"{GetSql()}
WHERE R.Code = {code}";

        // Yields null when no row has this code.
        return await _connectionContext.QueryFirstOrDefaultAsync<WageFactorDto?>(sql);
    }
    public async Task<WageFactorDto?> GetByLatinNameAsync(string latinName)
    {
        var sql = $@"{GetSql()}
WHERE R.LatinName = @LatinName";

        return await _connectionContext.QueryFirstOrDefaultAsync<WageFactorDto?>(sql, new { LatinName = latinName });
    }

    public async Task<ResultSet<WageFactorDto>> GetAllAsync(WageFactorType? type = null, string? filter = null, string? sort = null, int pageNo = -1)
    {
        // 1=1 lets the optional type condition always start with AND.
        var sql = GetSql() + $@"
WHERE 1=1
{(type.HasValue ? $"AND R.State = {(int)type.Value}" : "")}";

        return await GetAllAsync<WageFactorDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Factors matching sqlCondition, a WHERE clause over the factor columns as GetSql names them
    /// (Type, IsAmount, LatinName ...).
    /// </summary>
    public async Task<ResultSet<WageFactorDto>> GetAllAsync(string sqlCondition, int pageNumber = -1)
    {
        // Wrapping GetSql as derived table T lets sqlCondition refer to the aliased names. No
        // filter or sort is passed, so only the base method's own defaults for those apply.
        var sql = $@"SELECT * FROM ({GetSql()}) T
{sqlCondition}";

        return await GetAllAsync<WageFactorDto>(sql, pageNo: pageNumber);
    }

    public async Task<ResultSet<WageFactorItemDto>> GetItemsAsync(bool? isDec = null, bool? isAmount = null, WageFactorType? type = null, string? search = null, string? selectedCode = null)
    {
        // The selected code goes to the base sort helper along with Priority and Code, and the
        // search text to the filter helper over Code and Name.
        var sortTemp = GetSortCombo(selectedCode, "Priority", "Code");
        var searchTemp = GetFilterCombo(search, "Code", "Name");

        // AND binds tighter than OR, so the TotalAmount branch bypasses IsActive and every other
        // filter. The type filter drops TotalAmount, and the OR adds it back once. For example,
        // isDec false, isAmount true and type Computational return active non-dec amount rows of
        // that state without TotalAmount, plus the TotalAmount row.
        var sql = $@"{GetSql()}
  WHERE (R.IsActive = 1
  {(isDec.HasValue ? $" AND IsDec={isDec.ToInt()}" : "")}
  {(isAmount.HasValue ? $" AND IsAmount={isAmount.ToInt()}" : "")}
  {(type.HasValue ? $"AND R.State = {(int)type.Value} AND R.LatinName != 'TotalAmount'" : "")}
  {(isDec.ToBool() == false && isAmount.ToBool() ? "OR R.LatinName='TotalAmount'" : "")}
)";

        // The combo list always asks for page 1.
        return await GetAllAsync<WageFactorItemDto>(sql, searchTemp, 1, sortTemp);
    }

    public async Task<IEnumerable<WageFactorItemDto>> GetTempFactorsAsync()
    {
        // Lists only active factors whose Latin name contains EtcExtAmount, unpaged, straight from
        // the connection.
        var sql = GetSql() + @"
 WHERE R.LatinName LIKE '%EtcExtAmount%'
   AND R.IsActive = 1";

        return await _connectionContext.QueryAsync<WageFactorItemDto>(sql);
    }

    private string GetSql()
    {
        // The aliases map table columns onto DTO property names, and Type is read from the State
        // column. Update statements must use the raw column names, not these aliases.
        return @"SELECT R.Code
      ,R.Name
      ,R.LatinName
      ,SubsidiaryAccountCode = CodeMoain
      ,SubsidiaryAccountName = Mo.Name
      ,Type = R.State
      ,Priority
      ,HasExtWork
      ,HasInsurance = HasInsur
      ,HasTax
      ,HasMonthRate
      ,HasYearsEffect = HasYears
      ,HasNewYearRewardEffect = HasNewYearReward
      ,HasWorkingDaysEffect = HasImpactOfDays
      ,IsDay
      ,IsHour
      ,IsMinute
      ,IsAmount
      ,IsContinuous
      ,R.IsActive
      ,IsDec
      ,IsReceiptPrint = IsInReciptPrint
      ,Summary = R.Description
      ,R.IsWelfare
      ,R.IsNoEffectInsuranceDailyAmount
  FROM HD_RevenueTypes R
  LEFT JOIN Tblmoain Mo ON Mo.Code = R.CodeMoain";
    }

    private string GetFieldsUpdate(WageFactorType type, string latinName, bool isAmount)
    {
        var fieldsUpdate = new List<string>();

        // These four names only ever get their subsidiary account written. The early return skips
        // the name and type rules below, whatever the component's type.
        if (latinName is "TotalAmount" or "InsureAmountWork" or "UnemploymentInsureAmount" or "YearsAmount")
        {
            fieldsUpdate.Add("CodeMoain = @SubsidiaryAccountCode");

            return fieldsUpdate.Join();
        }
        else if (latinName is "NewYearRewardAmount")
        {
            // NewYearRewardAmount gets the account code plus five flags and returns before the
            // Name and type rules, whatever its type.
            fieldsUpdate.Add("CodeMoain = @SubsidiaryAccountCode");
            fieldsUpdate.Add("HasInsur = @HasInsurance");
            fieldsUpdate.Add("HasTax = @HasTax");
            fieldsUpdate.Add("IsContinuous = @IsContinuous");
            fieldsUpdate.Add("IsWelfare = @IsWelfare");
            fieldsUpdate.Add("HasExtWork = @HasExtWork");

            return fieldsUpdate.Join();
        }
        else if (type != WageFactorType.Status && (type != WageFactorType.Performance || isAmount))
        {
            // The account code is written for every type except Status, and for Performance only
            // when isAmount is set. A Computational factor gets it, while a Performance factor
            // with isAmount false does not.
            fieldsUpdate.Add("CodeMoain = @SubsidiaryAccountCode");
        }


        // Components whose Latin name contains EtcExtAmount are the ones GetTempFactorsAsync
        // lists, and only these have an editable Name.
        if (latinName.Contains("EtcExtAmount"))
        {
            fieldsUpdate.Add("Name = @Name");
        }

        // Types with no case here, such as Status, add nothing in this step.
        switch (type)
        {
            // Computational factors can change their insurance, tax, continuity, welfare and
            // daily-insurance flags.
            case WageFactorType.Computational:
                fieldsUpdate.Add("HasInsur = @HasInsurance");
                fieldsUpdate.Add("HasTax = @HasTax");
                fieldsUpdate.Add("IsContinuous = @IsContinuous");
                fieldsUpdate.Add("IsWelfare = @IsWelfare");
                fieldsUpdate.Add("IsNoEffectInsuranceDailyAmount = @IsNoEffectInsuranceDailyAmount");
                break;

            // Ruling is the only branch that writes IsActive. With the account code added above, a
            // Ruling factor updates twelve columns.
            case WageFactorType.Ruling:
                fieldsUpdate.Add("HasExtWork = @HasExtWork");
                fieldsUpdate.Add("HasImpactOfDays = @HasWorkingDaysEffect");
                fieldsUpdate.Add("HasMonthRate = @HasMonthRate");
                fieldsUpdate.Add("HasNewYearReward = @HasNewYearRewardEffect");
                fieldsUpdate.Add("HasInsur = @HasInsurance");
                fieldsUpdate.Add("IsNoEffectInsuranceDailyAmount = @IsNoEffectInsuranceDailyAmount");
                fieldsUpdate.Add("HasTax = @HasTax");
                fieldsUpdate.Add("IsContinuous = @IsContinuous");
                fieldsUpdate.Add("IsWelfare = @IsWelfare");
                fieldsUpdate.Add("HasYears = @HasYearsEffect");
                fieldsUpdate.Add("IsActive = @IsActive");
                break;

            // Amount-based Performance factors get money flags and IsDec. The other Performance
            // factors get only the time-unit flags IsDay, IsHour and IsMinute.
            case WageFactorType.Performance:
                if (isAmount)
                {
                    fieldsUpdate.Add("HasInsur = @HasInsurance");
                    fieldsUpdate.Add("HasTax = @HasTax");
                    fieldsUpdate.Add("IsContinuous = @IsContinuous");
                    fieldsUpdate.Add("IsWelfare = @IsWelfare");
                    fieldsUpdate.Add("HasExtWork = @HasExtWork");

                    if (latinName != "NewYearRewardAmount")
                    {
                        fieldsUpdate.Add("IsDec = @IsDec");
                    }
                }
                else
                {
                    fieldsUpdate.Add("IsDay = @IsDay");
                    fieldsUpdate.Add("IsHour = @IsHour");
                    fieldsUpdate.Add("IsMinute = @IsMinute");
                }
                break;
        }

        return fieldsUpdate.Join();
    }
}
