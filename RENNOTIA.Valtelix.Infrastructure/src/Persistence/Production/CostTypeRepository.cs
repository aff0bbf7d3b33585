/*
 * Stores and reads cost type rows in Tl_HazinehKhadamatTypes with Dapper, over the connection held
 * by the base repository. Inserts can pick the next free code. Single-row and list reads share the
 * SELECT built by GetSql, which adds account names from lookup tables. List and lookup queries go
 * to the base GetAllAsync for filter, sort and paging, and InsertLogAsync writes an audit entry
 * for the current user.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Production;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Production
{
    internal sealed class CostTypeRepository : GenericRepository, ICostTypeRepository
    {
        /// <summary>
        /// Both helpers are used only by InsertLogAsync, for the user code and the translated
        /// screen name.
        /// </summary>
        private readonly ITokenHelper _tokenHelper;
        private readonly ITranslate _translate;

        public CostTypeRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
        {
            _tokenHelper = tokenHelper;
            _translate = translate;
        }

        /// <summary>
        /// A code of zero or less gets MAX(Code)+1, read WITH(NOLOCK). Output writes the chosen
        /// code back into entity.Code. For example, a highest code of 12 gives 13.
        /// </summary>
        public async Task InsertAsync(CostType entity)
        {
            // When the caller supplies a positive code, no SET is emitted and @Code keeps that
            // value. IncDec is written as the literal 1 on every insert, and the DTO-style
            // parameter names are mapped onto the table's own column names here.
            string sql = $@"{(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Tl_HazinehKhadamatTypes WITH(NOLOCK))" : "")}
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
            // Output makes @Code an input-output parameter, which is what lets the SET in the
            // batch assign it.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
        }

        public async Task UpdateAsync(CostType entity)
        {
            // Neither IncDec nor Code is changed on update.
            string sql = @"UPDATE Tl_HazinehKhadamatTypes
SET Name = @Name,
   CodeTafsil = @DetailAccountCode,
   CodeMoain = @SubsidiaryAccountCode,
   Tozihat = @Summary,
   CodeMHazineh = @CostCenterAccountCode,
   CodeProject = @ProjectAccountCode
WHERE Code = @Code";
            // A code with no matching row updates nothing and raises no error, because the
            // affected-row count is discarded.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        }

        public async Task DeleteAsync(long code)
        {
            // A code that is not present deletes nothing and raises no error.
            string sql = @"DELETE Tl_HazinehKhadamatTypes WHERE Code = @Code";
            await _connectionContext.ExecuteAsync(sql, new { Code = code });
        }

        public async Task<CostTypeDto?> GetAsync(long code)
        {
            string sql = GetSql(code);
            // Yields null when no row matches the code.
            return await _connectionContext.QueryFirstOrDefaultAsync<CostTypeDto>(sql, new { Code = code });
        }

        public async Task<ResultSet<CostTypeDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
        {
            string sql = GetSql();
            // The base method takes its arguments in the order filter, pageNo, sort, unlike this
            // method's own signature.
            return await GetAllAsync<CostTypeDto>(sql, filter, pageNo, sort);
        }

        public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int? pageNo = 1)
        {
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            // The search text is matched against both the Code and Name columns by the base
            // helper.
            string filter = GetFilterCombo(search: search, fieldCode: "Code", fieldName: "Name");

            var sql = @"SELECT 
   Code,
   Name
FROM Tl_HazinehKhadamatTypes ";

            // A null page number falls back to page 1.
            return await GetAllAsync<CodeNameModel>(sqlCommand: sql, filter: filter, pageNo: pageNo ?? 1, sort: sort);
        }

        /// <summary>
        /// WHERE 1=1 lets the optional code condition be appended with AND. Without a code this
        /// returns every row for the paged list.
        /// </summary>
        private string GetSql(long? code = null)
        {
            // Tbltafzili is joined three times under separate aliases, for the detail, cost center
            // and project codes. LEFT JOINs keep a cost type whose account code has no match, and
            // that name then comes back null.
            return $@"SELECT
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
{(code.HasValue ? "AND Hk.Code = @Code" : "")}";
        }

        public async Task InsertLogAsync(string description, string operationName, string keyValue)
        {
            // With no login info the log is recorded under user code 0.
            await InsertGeneralLogAsync(description: description,
                operationName: operationName,
                userCode: _tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
                keyValue: keyValue,
                keyName: "Code",
                tblName: _translate.GetValue("نوع هزینه تولید"));
        }
    }
}
