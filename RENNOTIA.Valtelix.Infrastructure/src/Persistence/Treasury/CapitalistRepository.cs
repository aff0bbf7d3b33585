/*
 * Reads and writes capitalist rows in KHZ_Tankhahdar together with their user links in
 * Khz_TankhahUser, running SQL through Dapper on the base class's connection context. Insert and
 * update write the main row and then rewrite the user links, while delete removes the links before
 * the row. Reads go through GetSql, which joins correspondent, type, account and a current-year
 * balance. Both GetSql and GetItemsAsync narrow results to capitalists linked to the logged-in
 * user unless that user is an admin, with the token helper supplying the year, admin flag and user
 * code for those queries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dapper;
using Microsoft.FeatureManagement;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

/// <summary>
/// مخزن تنخواه دار ها
/// </summary>
internal sealed class CapitalistRepository : GenericRepository, ICapitalistRepository
{
    /// <summary>
    /// Source of the login info (current year, admin flag, user code) that shapes the read queries
    /// and the user code written to the log.
    /// </summary>
    private readonly ITokenHelper tokenHelper;
    /// <summary>
    /// Translates the table label written into the general log entry.
    /// </summary>
    private readonly ITranslate translate;

    /// <summary>
    /// سازنده مخزن تنخواه دار ها
    /// </summary>
    /// <param name="connectionContext"> ماهیت ارتباط با پایگاه داده </param>
    /// <param name="tokenHelper">سرویس اطلاعات توکن</param>
    /// <param name="translate">سرویس ترجمه</param>
    public CapitalistRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate)
        : base(connectionContext)
    {
        this.tokenHelper = tokenHelper;
        this.translate = translate;
    }

    public async Task InsertAsync(Capitalist entity)
    {
        string getMaxCode = entity.Code <= 0L
            ? " SET @Code=(SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Tankhahdar ) "
            : "";

        string sql = $"{getMaxCode} " +
                     "\r\nINSERT INTO KHZ_Tankhahdar (" +
                     "\r\n   Code," +
                     "\r\n   Code_TarafH," +
                     "\r\n   Code_Noee," +
                     "\r\n   Name," +
                     "\r\n   CodeMoain," +
                     "\r\n   CodeTafsil5," +
                     "\r\n   CodeTafsil6," +
                     "\r\n   IsActive," +
                     "\r\n   Tozihat) " +
                     "\r\nVALUES (" +
                     "\r\n   @Code," +
                     "\r\n   @CorrespondentCode," +
                     "\r\n   @TypeCode," +
                     "\r\n   @Name," +
                     "\r\n   @Account_SubsidiaryCode," +
                     "\r\n   @Account_ProjectCode," +
                     "\r\n   @Account_CostCenterCode," +
                     "\r\n   @IsActive," +
                     "\r\n   @Summary)";

        // Output makes Code an in-out parameter and copies its final value back into entity.Code
        // after execution, so any generated code is on the entity before the user links are
        // inserted.
        var parameter = new DynamicParameters(entity).Output(entity, x => x.Code);
        // The Account value's fields are added under the flattened names the SQL refers to; the
        // same three parameters are built again in UpdateAsync.
        parameter.Add("Account_SubsidiaryCode", entity.Account.SubsidiaryCode);
        parameter.Add("Account_ProjectCode", entity.Account.ProjectCode);
        parameter.Add("Account_CostCenterCode", entity.Account.CostCenterCode);

        await this._connectionContext.ExecuteAsync(sql, parameter);

        // Must follow the insert, because the link rows use entity.Code, which may only have been
        // set by the statement above.
        await this.InsertUserAsync(entity.Code, entity.Users);
    }

    public async Task UpdateAsync(Capitalist entity)
    {
        // User links are replaced wholesale: every existing link for this code is deleted and the
        // current Users list is inserted, so an empty list leaves the capitalist with no linked
        // users.
        await this.DeleteUserAsync(entity.Code);
        await this.InsertUserAsync(entity.Code, entity.Users);

        string sql = "UPDATE KHZ_Tankhahdar SET " +
                     "\r\n   Code_TarafH = @CorrespondentCode," +
                     "\r\n   Code_Noee = @TypeCode," +
                     "\r\n   Name = @Name," +
                     "\r\n   IsActive = @IsActive," +
                     "\r\n   CodeMoain = @Account_SubsidiaryCode," +
                     "\r\n   CodeTafsil5 = @Account_ProjectCode," +
                     "\r\n   CodeTafsil6 = @Account_CostCenterCode," +
                     "\r\n   Tozihat = @Summary" +
                     "\r\nWHERE Code = @Code";

        var parameter = new DynamicParameters(entity);
        parameter.Add("Account_SubsidiaryCode", entity.Account.SubsidiaryCode);
        parameter.Add("Account_ProjectCode", entity.Account.ProjectCode);
        parameter.Add("Account_CostCenterCode", entity.Account.CostCenterCode);

        await this._connectionContext.ExecuteAsync(sql, parameter);
    }

    /// <summary>
    /// Removes the user links first, so no link rows are left referring to the removed code.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        await this.DeleteUserAsync(code);

        string sql = $" DELETE KHZ_Tankhahdar WHERE Code = {code} ";
        await this._connectionContext.ExecuteAsync(sql);
    }

    public async Task<CapitalistDto?> GetAsync(long code)
    {
        // The row query carries the non-admin restriction, so a code not linked to the current
        // user returns null just like a missing code; users are loaded only when a row is found.
        string sql = this.GetSql(code);
        var result = await this._connectionContext.QueryFirstOrDefaultAsync<CapitalistDto>(sql);
        if (result != null)
            result.Users = await this.GetUserAsync(code);

        return result;
    }

    public async Task<ResultSet<CapitalistHeaderDto>> GetAllAsync(string? filter = null, string? sort = null,
        int pageNo = -1)
    {
        // Sorting defaults to Code; the unpaged SQL, filter, page number and sort go on to the
        // base GetAllAsync.
        sort ??= "Code";
        var sql = this.GetSql();

        return await this.GetAllAsync<CapitalistHeaderDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        string sortCombo = GetSortCombo(selectedCode, "Code");
        string filterCombo = GetFilterCombo(search, "Code", "Name");

        // Non-admin users see only capitalists linked to their own user code; admins see all, and
        // in both cases only active rows are listed.
        bool isAdmin = this.tokenHelper.LoginInfo.IsAdminUser;
        int userCode = this.tokenHelper.LoginInfo.UserCode;
        string forUser = !isAdmin ? $" AND Code IN (SELECT CodeTankhahdar FROM Khz_TankhahUser WHERE CodeUser={userCode})" : "";

        string sql = $"SELECT " +
                     "\r\n   Code," +
                     "\r\n   Name = FullName " +
                     "\r\nFROM V_Khz_Tankhahdar" +
                     "\r\nWHERE IsActive=1" +
                     $"\r\n   {forUser}";

        // Page number 1 is passed with the combo filter and sort built above.
        return await this.GetAllAsync<CodeNameModel>(sql, filterCombo, 1, sortCombo);
    }

    /// <summary>
    /// Both HasLink methods count capitalists that reference the given correspondent or type code
    /// and answer true when the count is above zero.
    /// </summary>
    public async Task<bool> HasLinkCorrespondentAsync(long correspondentCode)
    {
        string sql = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code_TarafH = {correspondentCode}";
        long count = await this._connectionContext.ExecuteScalarAsync<long>(sql);
        return count > 0L;
    }

    public async Task<bool> HasLinkCapitalistTypeAsync(long capitalistTypeCode)
    {
        string sql = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code_Noee = {capitalistTypeCode}";
        long count = await this._connectionContext.ExecuteScalarAsync<long>(sql);
        return count > 0L;
    }

    public async Task<bool> IsEntityExistsAsync(long code)
    {
        string sql = $"SELECT COUNT(*) FROM KHZ_TankhahDar WHERE Code = {code}";
        int count = await this._connectionContext.ExecuteScalarAsync<int>(sql);
        return count > 0;
    }

    /// <summary>
    /// Returns the highest existing code plus one, or 1 when the table is empty, using the same
    /// expression InsertAsync runs when Code is not positive.
    /// </summary>
    public async Task<long> GetMaxCodeAsync()
    {
        string sql = "SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Tankhahdar";
        return await this._connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        // The user code falls back to 0 when there is no login info; the key name is fixed to Code
        // and the table name is the translated label.
        await this.InsertGeneralLogAsync(description, operationName,
            this.tokenHelper.LoginInfo?.UserCode.ToInt() ?? 0,
            keyValue: keyValue,
            keyName: "Code",
            tblName: this.translate.GetValue("تنخواه دار"));
    }

    #region Private 

    private async Task DeleteUserAsync(long Code)
    {
        string sql = $"DELETE Khz_TankhahUser WHERE CodeTankhahdar = {Code}";
        await this._connectionContext.ExecuteAsync(sql);
    }

    private async Task InsertUserAsync(long capitalistCode, IEnumerable<CapitalistUser> users)
    {
        string sql = $"INSERT INTO Khz_TankhahUser(" +
                     $"\r\n   CodeUser," +
                     $"\r\n   CodeTankhahdar) " +
                     $"\r\nVALUES (" +
                     $"\r\n   @UserCode," +
                     $"\r\n   {capitalistCode})";

        await this._connectionContext.ExecuteAsync(sql, users);
    }

    private async Task<IEnumerable<CodeNameModel>> GetUserAsync(long capitalistCode)
    {
        // Only linked users whose LUsers State is 1 are returned, and links without a matching
        // LUsers row are dropped by the inner join.
        string sql = $"SELECT " +
                     $"\r\n   Code = T1.CodeUser," +
                     $"\r\n   Name = T2.UserName" +
                     $"\r\nFROM Khz_TankhahUser T1" +
                     $"\r\nINNER JOIN LUsers T2 ON T1.CodeUser = T2.UserCode" +
                     $"\r\nWHERE T1.CodeTankhahdar = {capitalistCode}" +
                     $"\r\n   AND T2.State = 1 ";

        return await this._connectionContext.QueryAsync<CodeNameModel>(sql);
    }

    /// <summary>
    /// Without a code the query lists every visible capitalist; with one it adds a Code condition,
    /// and WHERE 1=1 lets each optional condition begin with AND.
    /// </summary>
    private string GetSql(long? code = null)
    {
        // Limits the balance subquery to the login's current financial year.
        long curYear = this.tokenHelper.LoginInfo.CurrentYear;

        bool isAdmin = this.tokenHelper.LoginInfo.IsAdminUser;
        int userCode = this.tokenHelper.LoginInfo.UserCode;
        string forUserSql = !isAdmin
            ? $" AND T1.Code IN (SELECT CodeTankhahdar FROM Khz_TankhahUser WHERE CodeUser={userCode})"
            : "";

        // Inner joins on TarafHv and Khz_Noee_Tankhahdar drop capitalists without a matching
        // correspondent or type, while the account joins are left joins that leave names null.
        // RemainedAmount sums Badahkar minus Bastankar over the year's TblDetail rows whose
        // Hasab_No equals the correspondent's Hesab_No and whose Moain_No equals the capitalist's
        // CodeMoain; with no such rows ISNULL gives 0, and rows of 500/0 and 0/200 give 300.
        var sql = $"SELECT " +
                  "\r\n   T1.Code," +
                  "\r\n   T1.IsActive," +
                  "\r\n   CorrespondentCode = Code_TarafH," +
                  "\r\n   CorrespondentName = Sn.FullNameFamil," +
                  "\r\n   TypeCode = Code_Noee," +
                  "\r\n   TypeName = Tn.Name," +
                  "\r\n   T1.Name," +
                  "\r\n   Summary = T1.Tozihat," +
                  "\r\n   SubsidiaryAccountCode = T1.CodeMoain," +
                  "\r\n   SubsidiaryAccountName = T2.Name," +
                  "\r\n   ProjectAccountCode = T1.CodeTafsil5," +
                  "\r\n   ProjectAccountId = T3.Id," +
                  "\r\n   ProjectAccountName = T3.Name," +
                  "\r\n   CostCenterAccountCode = T1.CodeTafsil6," +
                  "\r\n   CostCenterAccountId = T4.Id," +
                  "\r\n   CostCenterAccountName = T4.Name," +
                  "\r\n   DetailAccountCode = Sn.Hesab_No," +
                  "\r\n   RemainedAmount = ISNULL(Mn.Mandeh,0)" +
                  "\r\nFROM KHZ_Tankhahdar T1 WITH(NOLOCK) " +
                  "\r\nINNER JOIN TarafHv Sn ON T1.Code_Tarafh = Sn.Code " +
                  "\r\nINNER JOIN Khz_Noee_Tankhahdar Tn ON T1.Code_Noee = Tn.Code " +
                  "\r\nLEFT JOIN TblMoain T2 ON T1.CodeMoain = T2.Code " +
                  "\r\nLEFT JOIN TblTafzili T3 ON T1.CodeTafsil5 = T3.Code " +
                  "\r\nLEFT JOIN TblTafzili T4 ON T1.CodeTafsil6 = T4.Code " +
                  "\r\nLEFT JOIN (" +
                  "\r\n   SELECT " +
                  "\r\n       CodeTafsil4=Hasab_No," +
                  "\r\n       CodeMoain=Moain_No,   " +
                  "\r\n       Mandeh=SUM(Badahkar-Bastankar) " +
                  "\r\n   FROM TblDetail WITH(NOLOCK) " +
                  $"\r\n   WHERE SalMali = {curYear}" +
                  "\r\n   GROUP BY Hasab_No,Moain_No" +
                  "\r\n   ) Mn ON Mn.CodeTafsil4 = Sn.Hesab_No " +
                  "\r\n       AND Mn.CodeMoain = T1.CodeMoain" +
                  "\r\nWHERE 1=1" +
                  $"\r\n   {forUserSql}" +
                  $"\r\n   {(code != null ? $" AND T1.Code={code}" : "")}";

        return sql;
    }

    #endregion
}
