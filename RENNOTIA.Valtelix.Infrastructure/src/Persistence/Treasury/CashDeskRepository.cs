/*
 * Stores cash desks in Khz_Sandogh and their user links in Trs_SandoghUsers through Dapper on the
 * shared connection context. Inserts and updates write the desk row first and then rewrite its
 * user links; deletes remove the links before the desk row. Every read builds its SELECT with
 * GetSql, which limits rows to the logged-in user's branch and, for non-admins, to desks linked to
 * that user or open to all users. The base GetAllAsync then applies filter, sort and paging, and
 * GetAsync loads the user list with a second query.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury
{
    internal sealed class CashDeskRepository(IConnectionContext connectionContext,
                                             ITokenHelper tokenHelper)
        : GenericRepository(
             connectionContext), ICashDeskRepository
    {
        private readonly ITokenHelper _tokenHelper = tokenHelper;

        public async Task InsertAsync(CashDesk entity)
        {
            // When Code is zero or negative the batch first sets @Code to the table's highest code
            // plus one (max 7 gives 8, an empty table gives 1).
            var sql = @$"{(entity.Code <= 0 ? @" SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Khz_Sandogh WITH(NOLOCK))" : "")} 
INSERT INTO Khz_Sandogh(
   Code,
   HesabNo,
   NameMasul,
   Tozihat,
   Moain_Nagd,
   Moain_ChekNz,
   HesabChkBr,
   Moain_Tazmin,
   IsActive,
   CashDeskType,
   IsAllUserCredit) 
VALUES (
   @Code,
   @DetailAccountCode,
   @Name,
   @Summary,
   @CashSubsidiaryAccountCode,
   @ChequeSubsidiaryAccountCode,
   @BouncedChequeSubsidiaryAccountCode,
   @GuaranteeSubsidiaryAccountCode,
   @IsActive,
   @TypeCode,
   @IsAllUserCredit)";

            // The Output binding copies @Code back into entity.Code after execution, so
            // InsertUserAsync below links users to the generated code rather than to zero.
            await _connectionContext.ExecuteAsync(sql,
                new DynamicParameters(entity)
                .Output(entity,
                        x => x.Code));
            if (entity.Users.Count > 0)
            {
                await InsertUserAsync(entity.Code,
                                      entity.Users);
            }
        }

        /// <summary>
        /// HesabNo is not among the updated columns, so a desk keeps the detail account it was
        /// inserted with.
        /// </summary>
        public async Task UpdateAsync(CashDesk entity)
        {
            var sql = @$"UPDATE Khz_Sandogh 
SET NameMasul=@Name,
   Tozihat=@Summary,
   Moain_Nagd=@CashSubsidiaryAccountCode,
   Moain_ChekNz=@ChequeSubsidiaryAccountCode,
   Moain_Tazmin=@GuaranteeSubsidiaryAccountCode,
   HesabChkBr = @BouncedChequeSubsidiaryAccountCode,
   IsActive=@IsActive,
   CashDeskType=@TypeCode,
   IsAllUserCredit = @IsAllUserCredit 
WHERE Code=@Code";

            await _connectionContext.ExecuteAsync(sql,
                new DynamicParameters(entity)
                .Output(entity, x => x.Code));

            // User links are replaced wholesale: all old rows go first, then the current list is
            // inserted. An empty Users list leaves the desk with no explicit users.
            await DeleteUserAsync(entity.Code);
            if (entity.Users.Count > 0)
            {
                await InsertUserAsync(entity.Code,
                                      entity.Users);
            }
        }

        public async Task DeleteAsync(long code)
        {
            // Link rows are removed before the desk row so no Trs_SandoghUsers rows point at a
            // deleted code.
            await DeleteUserAsync(code);
            var sql = $"DELETE Khz_Sandogh WHERE Code = {code}";
            await _connectionContext.ExecuteAsync(sql);
        }

        public async Task<CashDeskDetailDto?> GetAsync(long code)
        {
            // GetSql still applies the branch and user restrictions here, so a desk outside the
            // caller's scope comes back as null, the same as a missing code.
            var sql = GetSql(code: code);
            var result = await _connectionContext.QueryFirstOrDefaultAsync<CashDeskDetailDto>(sql);
            if (result != null)
            {
                result.Users = await GetUsersAsync(code);
            }
            return result;
        }

        public async Task<ResultSet<CashDeskDto>> GetAllAsync(
                                                    long? currencyTypeCode = null,
                                                    string? filter = null,
                                                    string? sort = null,
                                                    int pageNo = -1)
        {
            // The currency restriction only applies when currencyTypeCode is above zero; null or
            // zero returns desks of every currency.
            var sql = GetSql(currencyTypeCode: currencyTypeCode);
            return await GetAllAsync<CashDeskDto>(sql,
                                                  filter: filter,
                                                  sort: sort,
                                                  pageNo: pageNo);
        }

        public async Task<ResultSet<CashDeskItemDto>> GetItemsAsync(
                                       long? currencyTypeCode = null,
                                       int? userCode = null,
                                       string? search = null,
                                       string? selectedCode = null)
        {
            var sort = GetSortCombo(selectedCode,
                             "Name",
                             "Code");
            var filter = GetFilterCombo(search,
                                    "Code",
                                    "Name");
            // The selection list shows active desks only and, when userCode is given, only desks
            // linked to that user or open to all users. It is always fetched as page 1 with the
            // five columns in selectList.
            var sql = GetSql(currencyTypeCode: currencyTypeCode,
                             userCode: userCode,
                             isActive: true);
            var selectList = "Code,Name,CashSubsidiaryAccountCode,TypeCode,CurrencyTypeCode";
            return await GetAllAsync<CashDeskItemDto>(sql,
                filter: filter,
                pageNo: 1,
                sort: sort,
                fields: selectList);
        }

        public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
        {
            // True when the subsidiary account is used in any of the four account columns: cash,
            // cheque, bounced cheque or guarantee.
            var sql = $@"SELECT COUNT(*) 
FROM Khz_Sandogh 
WHERE Moain_ChekNz = {subsidiaryAccountCode} 
   OR Moain_Nagd = {subsidiaryAccountCode}  
   OR Moain_Tazmin = {subsidiaryAccountCode}
   OR HesabChkBr = {subsidiaryAccountCode}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
        {
            var sql = $@"SELECT COUNT(*) 
FROM Khz_Sandogh 
WHERE HesabNo = {detailAccountCode}";

            return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
        }

        public async Task<bool> IsEntityExistsAsync(long code)
        {
            var sql = $"SELECT COUNT(*) FROM Khz_Sandogh WHERE Code = {code}";
            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }

        public async Task<bool> IsValidEntityExistsAsync(int userCode,
                                                         string databaseName = "")
        {
            // A non-empty databaseName prefixes both tables with a database name, so "Acc" gives
            // Acc..Khz_Sandogh. The check is table-wide: it is true if any desk is open to all
            // users or the user has at least one link row to any desk.
            var sql = @$"SELECT COUNT(*) 
FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Khz_Sandogh 
WHERE ISNULL(IsAllUserCredit,0) = 1
   OR (
       SELECT COUNT(*) 
       FROM {(databaseName.IsNotEmpty() ? $"{databaseName}.." : "")}Trs_SandoghUsers 
       WHERE CodeUser = {userCode}
   ) > 0 ";

            return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
        }

        /// <summary>
        /// Dapper runs the INSERT once for each element of users and binds that element's UserCode.
        /// The desk code is written into the SQL text, so all rows share it.
        /// </summary>
        private async Task InsertUserAsync(long cashDeskCode,
                                           IEnumerable<CashDeskUser> users)
        {
            var sql = $@"INSERT INTO Trs_SandoghUsers (
   CodeUser,
   CodeSandogh) 
VALUES (
   @UserCode,
   {cashDeskCode})";
            await _connectionContext.ExecuteAsync(sql, users);
        }

        private async Task DeleteUserAsync(long cashDeskCode)
        {
            var sql = $"DELETE FROM Trs_SandoghUsers WHERE CodeSandogh= {cashDeskCode}";
            await _connectionContext.ExecuteAsync(sql);
        }

        private async Task<IEnumerable<Application.Models.CodeNameModel>> GetUsersAsync(long cashDeskCode)
        {
            // The inner join drops links whose user code has no row in LUsers, so such users are
            // missing from the returned list.
            var sql = $@"SELECT Code = T1.CodeUser,
   Name = T2.UserName
FROM Trs_SandoghUsers T1
INNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode
WHERE T1.CodeSandogh = {cashDeskCode}";
            return await _connectionContext.QueryAsync<Application.Models.CodeNameModel>(sql);
        }

        /// <summary>
        /// WHERE 1=1 lets every optional condition below begin with AND. isActive only filters when
        /// it is true, so false behaves like null.
        /// </summary>
        private string GetSql(
                              long? currencyTypeCode = null,
                              int? userCode = null,
                              long? code = null,
                              bool? isActive = null)
        {
            var loginInfo = _tokenHelper.LoginInfo;
            // A branch code of zero or less leaves out the branch condition, so desks of every
            // branch are returned.
            var branchCode = loginInfo.BranchCode.ToLong();
            // DISTINCT removes the duplicates made by the two user joins; a desk with three linked
            // users yields nine joined rows before it. TypeCode falls back to 1 when CashDeskType
            // is null.
            return $@"SELECT DISTINCT
   T1.Code,
   Name=NameMasul,
   DetailAccountCode=HesabNo,
   DetailAccountId = Tf.Id,
   DetailAccountName = Tf.Name,
   DetailAccountGroupCode = Tf.CodeMoain,
   DetailAccountGroupName = M4.Name,
   CurrencyTypeCode = Tf.CodeArz,
   CurrencyTypeName = Az.Name,
   Summary=T1.Tozihat,
   T1.IsActive,
   ChequeSubsidiaryAccountCode= Moain_ChekNz,
   ChequeSubsidiaryAccountName = M1.Name,
   BouncedChequeSubsidiaryAccountCode = HesabChkBr,
   BouncedChequeSubsidiaryAccountName = M5.Name,
   CashSubsidiaryAccountCode= Moain_Nagd,
   CashSubsidiaryAccountName = M2.Name,
   GuaranteeSubsidiaryAccountCode= Moain_Tazmin,
   GuaranteeSubsidiaryAccountName = M3.Name,
   TypeCode=ISNULL(CashDeskType,1),
   IsAllUserCredit 
FROM Khz_Sandogh T1 WITH(NOLOCK)
LEFT JOIN Tbltafzili Tf WITH(NOLOCK) ON Tf.Code = T1.HesabNo 
LEFT JOIN HS_Arzha Az ON Az.Code=Tf.CodeArz 
LEFT JOIN Tblmoain M1 WITH(NOLOCK) ON M1.Code = T1.Moain_ChekNz
LEFT JOIN Tblmoain M2 WITH(NOLOCK) ON M2.Code = T1.Moain_Nagd
LEFT JOIN Tblmoain M3 WITH(NOLOCK) ON M3.Code = T1.Moain_Tazmin
LEFT JOIN Tblmoain M4 WITH(NOLOCK) ON M4.Code = Tf.CodeMoain
LEFT JOIN Tblmoain M5 WITH(NOLOCK) ON M5.Code = T1.HesabChkBr
LEFT JOIN Trs_SandoghUsers Li ON Li.CodeSandogh=T1.Code 
LEFT JOIN Trs_SandoghUsers Li2 ON Li2.CodeSandogh=T1.Code 
WHERE 1=1
   {(branchCode > 0
   ? $" AND Tf.CodeShobeh = {branchCode}"
   : "")}
   {(loginInfo.IsAdminUser.Not()
   ? $"AND (Li.CodeUser = {loginInfo.UserCode} OR ISNULL(IsAllUserCredit,0) = 1) "
   : "")}
   {(userCode != null
   ? $"AND (Li2.CodeUser = {userCode} OR ISNULL(IsAllUserCredit,0) = 1) "
   : "")}
   {(currencyTypeCode.ToLong(-1) > 0
   ? $" AND Tf.CodeArz= {currencyTypeCode}"
   : "")}
   {(code != null
   ? $" AND T1.Code= {code}"
   : "")}
   {(isActive != null && isActive.Value
   ? $" AND T1.IsActive= 1"
   : "")}";
        }
    }
}
