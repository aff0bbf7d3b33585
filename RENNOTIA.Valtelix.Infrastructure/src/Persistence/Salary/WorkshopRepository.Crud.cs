/*
 * Inserts, updates, deletes and lists workshop rows in HD_Workshop through Dapper, using the
 * connection context given to the base class. Insert and update bind Workshop properties by name
 * to columns with different names, and the list methods pass filter, sort and page to the
 * inherited GetAllAsync.
 */
using Dapper;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed partial class WorkshopRepository : GenericRepository, IWorkshopRepository
{
    public WorkshopRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(Workshop entity)
    {
        var sql =
$@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM HD_Workshop ) " : "")}
INSERT INTO HD_Workshop(
   Code,
   Name,
   TelNo,
   Address,
   InsurBranch,
   AccDlCode,
   Responsible,
   CityCode,
   Description,
   CodeMoainCompanyInsure,
   CodeTasfzilCompanyInsure,
   CodeMoainCompanyTax,
   CodeTafzilCompanyTax) 
VALUES (
   @Code,
   @Name,
   @Tel,
   @Address,
   @InsuranceBranchCode,
   @DetailAccountCode,
   @CorrespondentCode,
   @CityCode,
   @Summary,
   @InsuranceSubsidiaryAccountCode,
   @InsuranceDetailAccountCode,
   @TaxSubsidiaryAccountCode,
   @TaxDetailAccountCode) ";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)
            .Output(entity, x => x.Code)
        );
    }

    /// <summary>
    /// Overwrites every column except Code on the row whose Code matches; properties map to
    /// differently named columns, e.g. Tel to TelNo and CorrespondentCode to Responsible.
    /// </summary>
    public async Task UpdateAsync(Workshop entity)
    {
        var sql =
$@"UPDATE HD_Workshop
SET Name = @Name,
   TelNo = @Tel,
   Address = @Address,
   InsurBranch = @InsuranceBranchCode,
   AccDlCode = @DetailAccountCode,
   Responsible = @CorrespondentCode,
   CityCode = @CityCode,
   Description = @Summary,
   CodeMoainCompanyInsure = @InsuranceSubsidiaryAccountCode,
   CodeTasfzilCompanyInsure = @InsuranceDetailAccountCode,
   CodeMoainCompanyTax = @TaxSubsidiaryAccountCode,
   CodeTafzilCompanyTax = @TaxDetailAccountCode
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $"DELETE FROM HD_Workshop WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Runs the query from GetSql with the caller's filter, sort and page.
    /// </summary>
    public async Task<ResultSet<WorkshopDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();

        return await GetAllAsync<WorkshopDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Returns Code/Name pairs for a combo list, searching on Code or Name and sorting by way of
    /// selectedCode; page 1 is requested.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sortCombo = GetSortCombo(selectedCode, "Name", "Code");

        var filterCombo = GetFilterCombo(search: search, ("Code"), ("Name"));

        string sql = @"SELECT Code,Name FROM HD_Workshop";
        return await GetAllAsync<CodeNameModel>(sql, filterCombo, 1, sortCombo);
    }

    /// <summary>
    /// True when a workshop row with this Code exists.
    /// </summary>
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql =
$@"SELECT COUNT(*) FROM HD_Workshop WHERE Code = {code}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0;
    }
}
