/*
 * Stores cash flow items in Trs_CashFlow, each tied to a subsidiary account in Tblmoain and split
 * by a numeric Type into payment and receipt kinds. Inserts can generate the next code; updates
 * change name, account and active flag. Lists filter by type and go through the base GetAllAsync
 * for filter, sort and paging. A separate count reports whether any Trs_RizSanad document item
 * uses a given code.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed class CashFlowRepository(IConnectionContext connectionContext,
                                             ITranslate translate) :
        GenericRepository(connectionContext), ICashFlowRepository
    {
        private ITranslate? _translate = translate;
        public async Task InsertAsync(CashFlow entity)
        {
            // With no positive Code the batch picks the highest code plus one, and the Output
            // binding below writes it back into entity.Code.
            var sql = @$"{(entity.Code <= 0 ? @" SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Trs_CashFlow WITH(NOLOCK))" : "")}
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
            await _connectionContext.ExecuteAsync(sql,
                new DynamicParameters(entity)
                .Output(entity, x => x.Code));
        }

        public async Task UpdateAsync(CashFlow entity)
        {
            // Type is not updated, so an item stays payment or receipt as it was first inserted.
            var sql = @"UPDATE Trs_CashFlow SET
   Name = @Name,
   SubsidiaryAccountCode = @SubsidiaryAccountCode,
   IsActive = @IsActive
WHERE Code = @Code";
            await _connectionContext.ExecuteAsync(sql,
                    new DynamicParameters(entity));
        }

        public async Task DeleteAsync(short code)
        {
            var sql = $"DELETE Trs_CashFlow WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<ResultSet<CashFlowDto>> GetAllAsync(
                                                    CostIncomeCommandType type,
                                                    string? filter = null,
                                                    string? sort = null,
                                                    int pageNo = -1)
        {
            // TypeName shows the translated word for payment when Type is 1 and the word for
            // receipt otherwise. Single quotes are doubled so the translation sits safely inside
            // the N'' literal, so "Don't" becomes 'Don''t'.
            var sql = $@"SELECT 
   T1.Code,
   T1.Name,
   T1.IsActive,
   T1.Type,
   SubsidiaryAccountName = Mn.Name,
   SubsidiaryAccountCode = Mn.Code,
   TypeName = CASE WHEN T1.Type = 1 THEN N'{_translate!.GetValue("پرداخت")?.Replace("'", "''")}' ELSE N'{_translate!.GetValue("دریافت")?.Replace("'", "''")}' END
FROM Trs_CashFlow T1
LEFT JOIN Tblmoain Mn ON Mn.Code = T1.SubsidiaryAccountCode
WHERE T1.Type = {(byte)type}";

            return await GetAllAsync<CashFlowDto>(sql,
                                                  filter: filter,
                                                  sort: sort,
                                                  pageNo: pageNo);
        }

        public async Task<CashFlowDto?> GetAsync(short code)
        {
            // Only properties whose names match Trs_CashFlow columns are filled; the joined
            // account name and TypeName from GetAllAsync are not selected here.
            var sql = $"SELECT * FROM Trs_CashFlow WHERE Code = {code}";
            return await _connectionContext.QueryFirstOrDefaultAsync<CashFlowDto>(sql);
        }

        public async Task<ResultSet<CashFlowItemDto>> GetItemsAsync(
                                                              CostIncomeCommandType type,
                                                              string? search = null,
                                                              string? selectedCode = null)
        {
            var sort = GetSortCombo(selectedCode,
                             "Name",
                             "Code");
            var filter = GetFilterCombo(search,
                                    "Code",
                                    "Name");
            // A null IsActive counts as inactive. Like the cash desk list, the selection list is
            // always fetched as page 1.
            var sql = $@"SELECT 
   T1.Code,
   T1.Name,
   SubsidiaryAccountCode = Mn.Code
FROM Trs_CashFlow T1
LEFT JOIN Tblmoain Mn ON Mn.Code = T1.SubsidiaryAccountCode
WHERE IsNull(T1.IsActive,0)=1
AND Type = {type.ToInt()}";

            return await GetAllAsync<CashFlowItemDto>(sql,
                filter: filter,
                pageNo: 1,
                sort: sort);
        }

        public async Task<bool> HasLinkTrsDocumentItemAsync(short code)
        {
            // True when at least one treasury document item carries this cash flow code.
            var sql = $"SELECT COUNT(*) FROM Trs_RizSanad WHERE CashFlowCode = {code}";
            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }
    }
}
