/*
 * Persists the CashDesk aggregate as a Khz_Sandogh row plus its user links in Trs_SandoghUsers,
 * running Dapper calls through the connection context it gets from GenericRepository. Insert and
 * update write the desk row first and then write its user rows, while delete removes the user rows
 * before the desk row. Every desk read is built by GetSql, which joins account, currency and user
 * tables and narrows rows by the caller's branch and, for non-admin callers, by their user links,
 * both read from the token helper's login info. List reads pass that SQL to the base GetAllAsync
 * for filtering, sorting and paging.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class CashDeskRepository(
    IConnectionContext connectionContext,
    ITokenHelper tokenHelper) : GenericRepository(connectionContext), ICashDeskRepository
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;

    public async Task InsertAsync(CashDesk entity)
    {
        // When Code is zero or negative, the batch first sets @Code to the table's highest Code
        // plus one, or 1 on an empty table; with a current maximum of 7 the new desk gets 8.
        var insertSql = $@"{(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM Khz_Sandogh WITH(NOLOCK))" : "")} 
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
        // Code is registered as an output parameter, so the number assigned inside the SQL is
        // written back into entity.Code before InsertUserAsync uses it.
        await _connectionContext.ExecuteAsync(insertSql, new DynamicParameters(entity).Output(entity, x => x.Code));

        // A desk with no users gets no Trs_SandoghUsers rows.
        if (entity.Users.Count != 0)
        {
            await InsertUserAsync(entity.Code, entity.Users);
        }
    }

    public async Task UpdateAsync(CashDesk entity)
    {
        var sql = @"UPDATE Khz_Sandogh 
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

        // Links are replaced wholesale: every existing user row for this code is deleted and the
        // current list is inserted, so an empty Users list leaves the desk with no links.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        await DeleteUserAsync(entity.Code);
        if (entity.Users.Count != 0)
        {
            await InsertUserAsync(entity.Code, entity.Users);
        }
    }

    public async Task DeleteAsync(long code)
    {
        // User links are removed first so no Trs_SandoghUsers row is left pointing at the deleted
        // desk code.
        await DeleteUserAsync(code);
        var sql = @$"DELETE Khz_Sandogh WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<CashDeskDetailDto> GetAsync(long code)
    {
        // The code filter is added on top of the branch and user filters, so a desk outside the
        // caller's scope reads as not found.
        var sql = GetSql(code: code);
        var result = await _connectionContext.QueryFirstOrDefaultAsync<CashDeskDetailDto>(sql);

        if (result is null)
        {
            return null!;
        }

        // Users are read by a second query because the main SELECT returns one flattened row per
        // desk.
        result.Users = await GetUsersAsync(code);

        return result;
    }

    public async Task<ResultSet<CashDeskDto>> GetAllAsync(long? currencyTypeCode = null, string filter = null!, string sort = null!, int pageNo = -1)
    {
        var sql = GetSql(currencyTypeCode);
        return await GetAllAsync<CashDeskDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CashDeskItemDto>> GetItemsAsync(long? currencyTypeCode = null, int? userCode = null, string search = null!, string selectedCode = null!)
    {
        // The item list is limited to active desks, fetched as page 1, and returns only the
        // columns named in select.
        var sort = GetSortCombo(selectedCode, "Name");
        var filter = GetFilterCombo(search);
        var sql = GetSql(currencyTypeCode, userCode, isActive: true);
        const string select = "Code,Name,CashSubsidiaryAccountCode,TypeCode,CurrencyTypeCode";
        return await GetAllAsync<CashDeskItemDto>(sql, filter, 1, sort, select);
    }

    public async Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode)
    {
        // True when the account is used in any of the four subsidiary-account columns of any desk.
        var sql = @$"SELECT COUNT(*) 
FROM Khz_Sandogh 
WHERE Moain_ChekNz = {subsidiaryAccountCode} 
   OR Moain_Nagd = {subsidiaryAccountCode}  
   OR Moain_Tazmin = {subsidiaryAccountCode}
   OR HesabChkBr = {subsidiaryAccountCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
    {
        var sql = @$"SELECT COUNT(*) 
FROM Khz_Sandogh 
WHERE HesabNo = {detailAccountCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        var sql = @$"SELECT COUNT(*) FROM Khz_Sandogh WHERE Code = {code}";
        return await _connectionContext.ExecuteScalarAsync<int>(sql) > 0;
    }

    public async Task<bool> IsValidEntityExistsAsync(int userCode, string databaseName = "")
    {
        // True when any desk has IsAllUserCredit set or the user has at least one link row. A
        // non-empty databaseName prefixes both tables as "name..", so the same check runs against
        // that database.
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

    private async Task InsertUserAsync(long cashDeskCode, IEnumerable<CashDeskUser> users)
    {
        var sql = @$"INSERT INTO Trs_SandoghUsers (
   CodeUser,
   CodeSandogh) 
VALUES (
   @UserCode,
   {cashDeskCode})";

        // Dapper runs the INSERT once per element of users, binding @UserCode from each one, while
        // the desk code is fixed in the text.
        await _connectionContext.ExecuteAsync(sql, users);
    }

    private async Task DeleteUserAsync(long cashDeskCode)
    {
        var sql = @$"DELETE FROM Trs_SandoghUsers WHERE CodeSandogh= {cashDeskCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    private async Task<IEnumerable<Application.Models.CodeNameModel>> GetUsersAsync(long cashDeskCode)
    {
        // The inner join drops links whose user has no LUsers row.
        var sql = @$"SELECT Code = T1.CodeUser,
   Name = T2.UserName
FROM Trs_SandoghUsers T1
INNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode
WHERE T1.CodeSandogh = {cashDeskCode}";

        return await _connectionContext.QueryAsync<Application.Models.CodeNameModel>(sql);
    }

    private string GetSql(
        long? currencyTypeCode = null,
        int? userCode = null,
        long? code = null,
        bool? isActive = null)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        // A branch code that cannot be converted becomes -1, and only a positive branch adds the
        // Tf.CodeShobeh filter.
        var branchCode = loginInfo.BranchCode.ToLong(-1);
        // The two joins to Trs_SandoghUsers give one row per pair of link rows, and DISTINCT
        // collapses them back to one row per desk. Li checks the logged-in user and Li2 checks the
        // requested userCode, so the two conditions can be met by different link rows. A null
        // CashDeskType is read as TypeCode 1.
        return @$"SELECT DISTINCT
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
   {(branchCode > 0 ? $" AND Tf.CodeShobeh = {branchCode}" : "")}
   {(loginInfo.IsAdminUser.Not() ? $"AND (Li.CodeUser = {loginInfo.UserCode} OR ISNULL(IsAllUserCredit,0) = 1) " : "")}
   {(userCode.HasValue ? $"AND (Li2.CodeUser = {userCode} OR ISNULL(IsAllUserCredit,0) = 1) " : "")}
   {(currencyTypeCode.ToLong(-1) > 0 ? $" AND Tf.CodeArz= {currencyTypeCode}" : "")}
   {(code.HasValue ? $" AND T1.Code= {code}" : "")}
   {(isActive.HasValue && isActive.Value ? " AND T1.IsActive= 1" : "")}";
    }
}
