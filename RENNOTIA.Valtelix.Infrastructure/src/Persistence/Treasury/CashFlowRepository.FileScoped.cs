/*
 * Stores cash-flow entries in Trs_CashFlow, each linked to a subsidiary account and to a type
 * given by CostIncomeCommandType. List reads filter on that type's numeric value, join Tblmoain
 * for the account name, and go through GenericRepository.GetAllAsync for filtering, sorting and
 * paging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class CashFlowRepository(IConnectionContext connectionContext,
    RENNOTIA.Valtelix.Application.Contracts.IHelpers.ITranslate translate) : GenericRepository(connectionContext), ICashFlowRepository
{
    private Application.Contracts.IHelpers.ITranslate _translate = translate;

    public async Task InsertAsync(CashFlow entity)
    {
        // With a Code of zero or less, @Code becomes the table's highest Code plus one, or 1 when
        // the table is empty.
        var insertSql = @$"{(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Trs_CashFlow WITH(NOLOCK))" : "")}
INSERT INTO Trs_CashFlow(
   Code,
   Name,
   SubsidiaryAccountCode,
   Type,
   IsActive)
VALUES(
   @Code,
   @Name,
   @SubsidiaryAccountCode,
   @Type,
   @IsActive)   ";

        // The output registration copies the generated Code back into entity.Code.
        await _connectionContext.ExecuteAsync(insertSql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    public async Task UpdateAsync(CashFlow entity)
    {
        // Type is not in the SET list, so an update never moves an entry to the other type.
        const string sql = @"UPDATE Trs_CashFlow SET
   Name = @Name,
   SubsidiaryAccountCode = @SubsidiaryAccountCode,
   IsActive = @IsActive
WHERE Code = @Code";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(short code)
    {
        var sql = @$"DELETE Trs_CashFlow WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<Application.Responses.ResultSet<Application.DTOs.Treasury.CashFlow.CashFlowDto>> GetAllAsync(
        CostIncomeCommandType type, string filter = null!, string sort = null!, int pageNo = -1)
    {
        // Rows with Type 1 get the first translated label and every other Type gets the second.
        // Single quotes are doubled so the translated text stays inside the N'' literal, and a
        // null translation yields an empty literal.
        var sql = @$"SELECT 
   T1.Code,
   T1.Name,
   T1.IsActive,
   T1.Type,
   SubsidiaryAccountName = Mn.Name,
   SubsidiaryAccountCode = Mn.Code,
   TypeName = CASE WHEN T1.Type = 1 THEN N'{_translate.GetValue("پرداخت")?.Replace("'", "''")}' ELSE N'{_translate.GetValue("دریافت")?.Replace("'", "''")}' END
FROM Trs_CashFlow T1
LEFT JOIN Tblmoain Mn ON Mn.Code = T1.SubsidiaryAccountCode
WHERE T1.Type = {(byte)type}";
        return await GetAllAsync<Application.DTOs.Treasury.CashFlow.CashFlowDto>(sql, filter, pageNo, sort);
    }

    public async Task<Application.DTOs.Treasury.CashFlow.CashFlowDto> GetAsync(short code)
    {
        // SELECT * is mapped onto CashFlowDto by column name, and no account name is joined here.
        // A missing code returns the default, null.
        var sql = @$"SELECT * FROM Trs_CashFlow WHERE Code = {code}";
        return await _connectionContext.QueryFirstOrDefaultAsync<Application.DTOs.Treasury.CashFlow.CashFlowDto>(sql);
    }

    public async Task<Application.Responses.ResultSet<Application.DTOs.Treasury.CashFlow.CashFlowItemDto>> GetItemsAsync(
        CostIncomeCommandType type, string search = null!, string selectedCode = null!)
    {
        var sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search);

        // Only active entries are listed, and IsNull makes a null IsActive count as inactive.
        var sql = @$"SELECT 
   T1.Code,
   T1.Name,
   SubsidiaryAccountCode = Mn.Code
FROM Trs_CashFlow T1
LEFT JOIN Tblmoain Mn ON Mn.Code = T1.SubsidiaryAccountCode
WHERE IsNull(T1.IsActive,0)=1
AND Type = {type.ToInt()}";

        return await GetAllAsync<Application.DTOs.Treasury.CashFlow.CashFlowItemDto>(sql, filter, 1, sort);
    }

    public async Task<bool> HasLinkTrsDocumentItemAsync(short code)
    {
        // True when any Trs_RizSanad row references this cash-flow code.
        var sql = @$"SELECT COUNT(*) FROM Trs_RizSanad WHERE CashFlowCode = {code}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }
}
