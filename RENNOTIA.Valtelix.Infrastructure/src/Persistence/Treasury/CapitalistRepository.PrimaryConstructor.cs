/*
 * Stores capitalist rows in KHZ_Tankhahdar and their user links in Khz_TankhahUser, using Dapper
 * over the connection held by GenericRepository. Inserts and updates write the main row and
 * rebuild its user links. Deletes remove the links first, then the row. Single and list reads
 * share the query from GetSql, which joins lookup tables and adds a balance for the login's
 * current year. That query also limits non-admin logins to capitalists linked to their own user
 * code. Login details are read from _tokenHelper each time a query is built.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

internal sealed class CapitalistRepository(IConnectionContext connectionContext,
    ITokenHelper tokenHelper,
    ITranslate translate) 
    : GenericRepository(connectionContext),ICapitalistRepository
{
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly ITranslate _translate = translate;

    public async Task InsertAsync(Capitalist entity)
    {
        // When Code is zero or negative, the batch assigns the next number itself: with an
        // existing maximum of 7 the row gets 8, and on an empty table ISNULL yields 0, so the
        // first row gets 1.
        string cmdText = $"{(entity.Code <= 0 ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Tankhahdar ) " : "")} " +
            $"\r\nINSERT INTO KHZ_Tankhahdar (\r\n   Code,\r\n   Code_TarafH,\r\n   Code_Noee,\r\n   Name,\r\n   CodeMoain,\r\n   CodeTafsil5,\r\n   CodeTafsil6,\r\n   IsActive,\r\n   Tozihat) " +
            $"\r\nVALUES (\r\n   @Code,\r\n   @CorrespondentCode,\r\n   @TypeCode,\r\n   @Name,\r\n   @Account_SubsidiaryCode,\r\n   @Account_ProjectCode,\r\n   @Account_CostCenterCode,\r\n   @IsActive,\r\n   @Summary)";

        // Marking Code as an output parameter makes Dapper write the database value back to
        // entity.Code after execution, which the user-link insert below depends on.
        var parameters = new DynamicParameters(entity)
            .Output(entity, x => x.Code);

        // DynamicParameters built from the entity picks up only its own properties, so the nested
        // Account codes are added by hand under the names the SQL expects.
        parameters.Add("Account_SubsidiaryCode", entity.Account.SubsidiaryCode);
        parameters.Add("Account_ProjectCode", entity.Account.ProjectCode);
        parameters.Add("Account_CostCenterCode", entity.Account.CostCenterCode);

        await _connectionContext.ExecuteAsync(cmdText, parameters);
        // Links are written after the main row, so they use the final code, including one the
        // batch generated.
        await InsertUserAsync(entity.Code, entity.Users);
    }
    public async Task UpdateAsync(Capitalist entity)
    {
        // User links are replaced wholesale: every existing link is deleted and the current Users
        // set is inserted, before the main row is updated.
        await DeleteUserAsync(entity.Code);
        await InsertUserAsync(entity.Code, entity.Users);

        string cmdText = $"UPDATE KHZ_Tankhahdar SET \r\n" +
            $"   Code_TarafH = @CorrespondentCode,\r\n" +
            $"   Code_Noee = @TypeCode,\r\n" +
            $"   Name = @Name,\r\n" +
            $"   IsActive = @IsActive,\r\n" +
            $"   CodeMoain = @Account_SubsidiaryCode,\r\n" +
            $"   CodeTafsil5 = @Account_ProjectCode,\r\n" +
            $"   CodeTafsil6 = @Account_CostCenterCode,\r\n" +
            $"   Tozihat = @Summary\r\nWHERE Code = @Code";

        var parameters = new DynamicParameters(entity);

        parameters.Add("Account_SubsidiaryCode", entity.Account.SubsidiaryCode);
        parameters.Add("Account_ProjectCode", entity.Account.ProjectCode);
        parameters.Add("Account_CostCenterCode", entity.Account.CostCenterCode);

        await _connectionContext.ExecuteAsync(cmdText, parameters);
    }
    public async Task DeleteAsync(long code)
    {
        // Links are removed before the row they point to.
        await DeleteUserAsync(code);

        string cmdText = $" DELETE KHZ_Tankhahdar WHERE Code = {code} ";
        await _connectionContext.ExecuteAsync(cmdText);
    }
    public async Task<CapitalistDto?> GetAsync(long code)
    {
        string cmdText = GetSql(code);
        // Returns null when no row matches, including when a non-admin login is not linked to the
        // capitalist; users are loaded only for a found row.
        var entity = await _connectionContext.QueryFirstOrDefaultAsync<CapitalistDto>(cmdText);
        if (entity != null)
            entity.Users = await GetUserAsync(code);
        return entity;
    }
    public async Task<ResultSet<CapitalistHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        sort = sort ?? "Code";
        string cmdText = GetSql();
        return await GetAllAsync<CapitalistHeaderDto>(cmdText, filter, pageNo, sort);
    }
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        string sort = GetSortCombo(selectedCode, "Code", "Code");
        string filter = GetFilterCombo(search, "Code", "Name");
        bool isAdmin = _tokenHelper.LoginInfo.IsAdminUser;
        long loginUserCode = _tokenHelper.LoginInfo.UserCode;

        // Lists only active rows from V_Khz_Tankhahdar; for non-admins it applies the same
        // linked-user restriction as GetSql.
        string cmdText = "SELECT \r\n   Code,\r\n   Name = FullName \r\nFROM V_Khz_Tankhahdar\r\nWHERE IsActive=1\r\n   " +
            (!isAdmin ? $" AND Code IN (SELECT CodeTankhahdar FROM Khz_TankhahUser WHERE CodeUser={loginUserCode})" : "");

        return await GetAllAsync<CodeNameModel>(cmdText, filter, 1, sort);
    }
    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        string cmdText = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code_TarafH = {correspondentCode}";
        long count = await _connectionContext.ExecuteScalarAsync<long>(cmdText);
        // True when at least one capitalist references the correspondent.
        return count > 0;
    }
    public async Task<bool> HasLinkCapitalistTypeAsync(long capitalistTypeCode)
    {
        string cmdText = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code_Noee = {capitalistTypeCode}";
        long count = await _connectionContext.ExecuteScalarAsync<long>(cmdText);
        return count > 0;
    }
    public async Task<bool> IsEntityExistsAsync(long code)
    {
        string cmdText = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code = {code}";
        int result = await _connectionContext.ExecuteScalarAsync<int>(cmdText);
        return result > 0;
    }
    public async Task<long> GetMaxCodeAsync()
    {
        // Same numbering rule as the insert batch: current maximum plus one, or 1 on an empty
        // table.
        string cmdText = "SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Tankhahdar";
        return await _connectionContext.ExecuteScalarAsync<long>(cmdText);
    }
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code is null when LoginInfo is null; the entry is keyed on the Code column.
        await InsertGeneralLogAsync(description, operationName, _tokenHelper.LoginInfo?.UserCode.ToInt(), keyValue, "Code", _translate.GetValue("تنخواه دار"));
    }
    private async Task DeleteUserAsync(long Code)
    {
        string cmdText = $"DELETE Khz_TankhahUser WHERE CodeTankhahdar = {Code}";
        await _connectionContext.ExecuteAsync(cmdText);
    }
    private async Task InsertUserAsync(long capitalistCode, IEnumerable<CapitalistUser> users)
    {
        // Dapper runs this command once per element of users and binds UserCode from each element,
        // while the capitalist code is embedded in the text.
        string cmdText = $"INSERT INTO Khz_TankhahUser(\r\n   CodeUser,\r\n   CodeTankhahdar) \r\nVALUES (\r\n   @UserCode,\r\n   {capitalistCode})";
        await _connectionContext.ExecuteAsync(cmdText, users);
    }
    private async Task<IEnumerable<CodeNameModel>> GetUserAsync(long capitalistCode)
    {
        // Only users whose LUsers.State is 1 are returned, so linked but inactive users are left
        // out.
        string cmdText = $"SELECT \r\n   Code = T1.CodeUser,\r\n   Name = T2.UserName\r\nFROM Khz_TankhahUser T1\r\nINNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode" +
            $"\r\nWHERE T1.CodeTankhahdar = {capitalistCode}\r\n   AND T2.State = 1 ";
        return await _connectionContext.QueryAsync<CodeNameModel>(cmdText);
    }
    private string GetSql(long? code=null)
    {
        // The year scopes the balance subquery, and the admin flag and user code decide whether
        // the linked-user filter is added.
        long year = _tokenHelper.LoginInfo.CurrentYear;
        bool isAdmin = _tokenHelper.LoginInfo.IsAdminUser;
        int loginUserCode=_tokenHelper.LoginInfo.UserCode;
    
        // The INNER JOINs drop capitalists whose correspondent or type row is missing, while the
        // LEFT JOINs keep rows with no account codes. RemainedAmount is SUM(Badahkar-Bastankar)
        // for the year, matched on Hesab_No and CodeMoain. For example, 500 and 200 give 300, and
        // no entries gives 0. WHERE 1=1 lets the optional AND clauses be appended unconditionally.
        return $"SELECT " +
            $"\r\n   T1.Code,\r\n   T1.IsActive,\r\n   CorrespondentCode = Code_TarafH,\r\n   CorrespondentName = Sn.FullNameFamil,\r\n   TypeCode = Code_Noee,\r\n   TypeName = Tn.Name,\r\n   T1.Name,\r\n   Summary = T1.Tozihat,\r\n   SubsidiaryAccountCode = T1.CodeMoain,\r\n   SubsidiaryAccountName = T2.Name,\r\n   ProjectAccountCode = T1.CodeTafsil5,\r\n   ProjectAccountId = T3.Id,\r\n   ProjectAccountName = T3.Name,\r\n   CostCenterAccountCode = T1.CodeTafsil6,\r\n   CostCenterAccountId = T4.Id,\r\n   CostCenterAccountName = T4.Name,\r\n   DetailAccountCode = Sn.Hesab_No,\r\n   RemainedAmount = ISNULL(Mn.Mandeh,0)" +
            $"\r\nFROM KHZ_Tankhahdar T1 WITH(NOLOCK) " +
            $"\r\nINNER JOIN TarafHv Sn ON T1.Code_Tarafh = Sn.Code " +
            $"\r\nINNER JOIN Khz_Noee_Tankhahdar Tn ON T1.Code_Noee = Tn.Code " +
            $"\r\nLEFT JOIN TblMoain T2 ON T1.CodeMoain = T2.Code " +
            $"\r\nLEFT JOIN TblTafzili T3 ON T1.CodeTafsil5 = T3.Code " +
            $"\r\nLEFT JOIN TblTafzili T4 ON T1.CodeTafsil6 = T4.Code " +
            $"\r\nLEFT JOIN (\r\n" +
            $"   SELECT \r\n       CodeTafsil4=Hasab_No,\r\n       CodeMoain=Moain_No,   \r\n       Mandeh=SUM(Badahkar-Bastankar) \r\n   FROM TblDetail WITH(NOLOCK) " +
            $"\r\n   WHERE SalMali = {year}\r\n   GROUP BY Hasab_No,Moain_No\r\n   ) Mn " +
            $"ON Mn.CodeTafsil4 = Sn.Hesab_No \r\n       AND Mn.CodeMoain = T1.CodeMoain" +

            $"\r\nWHERE 1=1" +
            $"\r\n   {(!isAdmin ? $" AND T1.Code IN (SELECT CodeTankhahdar FROM Khz_TankhahUser WHERE CodeUser={loginUserCode})" : "")}"+
            $"\r\n   {(code == null ? "" : $" AND T1.Code={code}")}" 
            ;
    }
}
