/*
 * Stores and reads production cost types in Tl_HazinehKhadamatTypes with Dapper, on the connection
 * context inherited from GenericRepository. Writes bind CostType properties to SQL parameters by
 * name. Reads go through one SELECT from GetSql, which joins each account code to its name. List
 * and combo queries hand their SQL to the base GetAllAsync for filtering, sorting and paging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using RENNOTIA.Valtelix.Infrastructure.Persistence;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production
{
    internal sealed class CostTypeRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate
    ) : GenericRepository(connectionContext), ICostTypeRepository
    {
        public async Task InsertAsync(CostType entity)
        {
            // When Code is zero or below, the batch first sets @Code to the highest stored Code
            // plus one: an empty table gives 1 through ISNULL, and a top code of 7 gives 8. A
            // positive Code is inserted as given, and IncDec is always written as 1.
            var sql = (entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Tl_HazinehKhadamatTypes WITH(NOLOCK))" : "") + @"
INSERT INTO Tl_HazinehKhadamatTypes(
   Code,
   Name,
   CodeTafsil,
   CodeMoain,
   IncDec,
   Tozihat,
   CodeMhazineh,
   CodeProject)
VALUES(
   @Code,
   @Name,
   @DetailAccountCode,
   @SubsidiaryAccountCode,
   1,
   @Summary,
   @CostCenterAccountCode,
   @ProjectAccountCode)";

            // Output binds @Code as an in/out parameter, so the code chosen inside the batch is
            // copied back into entity.Code after the command runs.
            await _connectionContext.ExecuteAsync(
                sql: sql,
                param: new DynamicParameters(entity).Output(entity, x => x.Code)
            );
        }

        public async Task UpdateAsync(CostType entity)
        {
            // IncDec is not changed here, and Code only selects the row, so an unmatched Code
            // updates nothing.
            var sql = @"UPDATE Tl_HazinehKhadamatTypes
SET Name = @Name,
   CodeTafsil = @DetailAccountCode,
   CodeMoain = @SubsidiaryAccountCode,
   Tozihat = @Summary,
   CodeMHazineh = @CostCenterAccountCode,
   CodeProject = @ProjectAccountCode
WHERE Code = @Code";

            await _connectionContext.ExecuteAsync(sql: sql, param: new DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code)
        {
            var sql = $"DELETE Tl_HazinehKhadamatTypes WHERE Code = {code}";

            await _connectionContext.ExecuteAsync(sql: sql);
        }

        public async Task<CostTypeDto?> GetAsync(long code)
        {
            // Passing the code adds an equality filter, so the result is the first matching row,
            // or null when none exists.
            var sql = GetSql(code);

            return await _connectionContext.QueryFirstOrDefaultAsync<CostTypeDto>(sql: sql);
        }

        public async Task<ResultSet<CostTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
        {
            var sql = GetSql();

            return await GetAllAsync<CostTypeDto>(sql: sql, filter: filter, pageNo: pageNo, sort: sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null,
            int? pageNo = 1
        )
        {
            // Base helpers build the sort from selectedCode and the Name column, and the search
            // filter over Code and Name. A null pageNo falls back to page 1.
            var sort = GetSortCombo(selectedCode, "Name");
            var filter = GetFilterCombo(search, "Code", "Name");

            var sql = @"SELECT 
   Code,
   Name
FROM Tl_HazinehKhadamatTypes ";

            return await GetAllAsync<CodeNameModel>(sql: sql, filter: filter, pageNo: pageNo ?? 1, sort: sort);
        }

        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // The personnel code is 0 when there is no login info, and the log is keyed by the
            // CostType Code property.
            await InsertGeneralLogAsync(
                description: description,
                operationName: operationName,
                personnelCode: tokenHelper.LoginInfo?.UserCode.ToInt(-1) ?? 0,
                keyValue: keyValue,
                keyName: nameof(CostType.Code),
                pageTitle: translate.GetValue("نوع هزینه تولید"),
                tableName: ""
            );
        }

        private string GetSql(long? code = null)
        {
            // WHERE 1=1 lets the optional Code clause be appended with AND. The LEFT JOINs keep
            // cost types whose account codes match nothing, returning null for those names.
            return @"SELECT
   Hk.Code,
   Hk.Name,
   Summary = Hk.Tozihat,
   DetailAccountCode = Hk.CodeTafsil,
   DetailAccountName = Tf1.Name,
   SubsidiaryAccountCode = Hk.CodeMoain,
   SubsidiaryAccountName = M.Name,
   CostCenterAccountCode = Hk.CodeMhazineh,
   CostCenterAccountName = Tf2.Name,
   ProjectAccountCode = Hk.CodeProject,
   ProjectAccountName = Tf3.Name
FROM Tl_HazinehKhadamatTypes Hk
LEFT JOIN Tbltafzili Tf1 ON Tf1.Code = Hk.CodeTafsil
LEFT JOIN Tbltafzili Tf2 ON Tf2.Code = Hk.CodeMhazineh
LEFT JOIN Tbltafzili Tf3 ON Tf3.Code = Hk.CodeProject
LEFT JOIN Tblmoain M ON M.Code = Hk.CodeMoain
WHERE 1=1
" + (code.HasValue ? $"AND Hk.Code = {code}" : "");
        }
    }
}
