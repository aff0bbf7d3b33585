using Dapper;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed class WorkshopRepository : GenericRepository, IWorkshopRepository
{
    public WorkshopRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    /// <summary>
    /// When entity.Code is zero or negative, the next code is the current maximum plus one, or 1
    /// for an empty table. Two inserts at the same moment can compute the same code. Either way,
    /// the code actually used is written back to entity.Code.
    /// </summary>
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
    /// Code is only used to find the row and is never changed by an update.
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

    public async Task<WorkshopDto?> GetAsync(long code)
    {
        var sql = GetSql(code);

        return await _connectionContext.QueryFirstOrDefaultAsync<WorkshopDto>(sql);
    }

    /// <summary>
    /// When sort is null, it is passed on unchanged and no default is applied here.
    /// </summary>
    public async Task<ResultSet<WorkshopDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = GetSql();

        return await GetAllAsync<WorkshopDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// Page 1 is always requested, with the selected code used to steer the sort.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        var sortCombo = GetSortCombo(selectedCode, "Name", "Code");

        var filterCombo = GetFilterCombo(search: search, ("Code"), ("Name"));

        string sql = @"SELECT Code,Name FROM HD_Workshop";
        return await GetAllAsync<CodeNameModel>(sql, filterCombo, 1, sortCombo);
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql =
$@"SELECT COUNT(*) FROM HD_Workshop WHERE Code = {code}";

        long count = await _connectionContext.ExecuteScalarAsync<long>(sql);

        return count > 0;
    }

    /// <summary>
    /// With no code this lists all workshops. Account and responsible-person names come from left
    /// joins, so they are null when there is no matching row.
    /// </summary>
    private string GetSql(long? code = null)
    {
        var sql =
$@"SELECT 
   W.Code,
   W.Name,
   W.Address,
   W.CityCode,
   Tel = W.TelNo,
   InsuranceDetailAccountCode = W.CodeTasfzilCompanyInsure,
   InsuranceDetailAccountName = C_Tf.Name,
   InsuranceSubsidiaryAccountCode =  W.CodeMoainCompanyInsure,
   InsuranceSubsidiaryAccountName = C_Mo.Name,
   InsuranceBranchCode = W.InsurBranch,
   DetailAccountCode = W.AccDlCode,
   DetailAccountName = Tf.Name,
   CorrespondentCode = W.Responsible,
   CorrespondentName = Th.FullNameFamil,
   Summary = W.Description,
   TaxSubsidiaryAccountCode = W.CodeMoainCompanyTax,
   TaxSubsidiaryAccountName = Mo3.Name,
   TaxDetailAccountCode = W.CodeTafzilCompanyTax,
   TaxDetailAccountName = Tf3.Name
FROM HD_Workshop W
LEFT JOIN Tbltafzili Tf ON W.AccDlCode = Tf.Code
LEFT JOIN Tbltafzili C_Tf ON W.CodeTasfzilCompanyInsure = C_Tf.Code
LEFT JOIN TblMoain C_Mo ON W.CodeMoainCompanyInsure = C_Mo.Code
LEFT JOIN Tbltafzili Tf3 ON W.CodeTafzilCompanyTax = Tf3.Code
LEFT JOIN TblMoain Mo3 ON W.CodeMoainCompanyTax = Mo3.Code
LEFT JOIN TarafHV Th ON W.Responsible = Th.Code
WHERE 1=1
   {(code.HasValue ? $"AND W.Code={code}" : "")}";

        return sql;
    }
}
