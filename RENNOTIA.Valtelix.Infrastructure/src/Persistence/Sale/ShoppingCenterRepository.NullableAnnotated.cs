/*
 * Maintains shopping centers in Sl_Centers together with the users linked to each in
 * Sl_linkSL_Centers_User. Inserts and updates write the center row before its links, and deletes
 * remove the links before the center. Every read goes through GetSql, which uses the logged-in
 * user's branch, user code and admin flag from the token helper to narrow the rows. Type names
 * come from the translation service.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ShoppingCenterRepository : GenericRepository, IShoppingCenterRepository
{
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;
    public ShoppingCenterRepository(IConnectionContext connectionContext,
                                    ITranslate translate,
                                    ITokenHelper tokenHelper) : base(connectionContext)
    {
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    #region CRUD
    public async Task InsertAsync(ShoppingCenter entity)
    {
        // A Code of zero or less becomes the current maximum plus one. The output binding copies
        // it to entity.Code so that the user links written next use the final code.
        var sql = @$"{(entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_Centers ) " : "")}
INSERT INTO Sl_Centers 
           (Code
           ,Name
           ,State
           ,Tozihat
           ,HesabNo)
     VALUES
           (@Code
           ,@Name
           ,@Type
           ,@Summary
           ,@DetailAccountCode)";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
        await InsertUserLinkAsync(entity.UserLinks, entity.Code);
    }

    public async Task UpdateAsync(ShoppingCenter entity)
    {
        var sql = @"UPDATE Sl_Centers 
   SET Name = @Name
      ,State = @Type
      ,Tozihat = @Summary
      ,HesabNo = @DetailAccountCode 
 WHERE Code = @Code ";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
        // Links are replaced wholesale: every existing row for this center is deleted and the
        // current UserLinks are inserted again, so a user missing from the collection loses the
        // link.
        await DeleteUserLinkAsync(entity.Code);
        await InsertUserLinkAsync(entity.UserLinks, entity.Code);
    }

    public async Task DeleteAsync(short code)
    {
        // Link rows are removed first so that no links remain for a center code that is being
        // deleted.
        await DeleteUserLinkAsync(code);
        var sql = $"DELETE FROM Sl_Centers WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }
    #endregion

    #region Select
    public async Task<ShoppingCenterDetailDto?> GetAsync(short code)
    {
        var sql = $@"{GetSql()}
AND Sn.Code = {code}";
        var shoppingCenter = await _connectionContext.QueryFirstOrDefaultAsync<ShoppingCenterDto>(sql);
        // The center and its users come from two queries. ShoppingCenter is null when the center
        // is missing or filtered out by GetSql's branch or user conditions, yet UserCodes is still
        // read from the link table.
        var userCodes = await GetUserLinkAsync(code);
        return new ShoppingCenterDetailDto
        {
            ShoppingCenter = shoppingCenter,
            UserCodes = userCodes,
        };
    }

    public async Task<Application.Responses.ResultSet<ShoppingCenterDto>> GetAllAsync(ShoppingCenterType? type = null, string? filter = null, string? sort = null, int pageNo = 0)
    {
        // Highest codes come first when no sort is given.
        sort ??= "Code DESC";
        var sql = GetSql(type);
        return await this.GetAllAsync<ShoppingCenterDto>(sql, filter, pageNo, sort);
    }

    public async Task<Application.Responses.ResultSet<CodeNameModel>> GetItemsAsync(ShoppingCenterType? type = null, string? search = null, string? selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        var sql = GetSql(type);
        return await this.GetAllAsync<CodeNameModel>(sql!, filter, 1, sort, "Code,Name");
    }

    public async Task<short> GetMaxCodeAsync()
    {
        // Gives the code the next automatic insert would use, 1 when the table is empty.
        var sql = "SELECT ISNULL(MAX(code),0)+1 FROM Sl_Centers";
        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
    {
        // Checks every center, ignoring the branch and user limits applied in GetSql.
        var sql = @$"SELECT COUNT(*) 
  FROM SL_Centers 
 WHERE HesabNo = {detailAccountCode}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> IsEntityExistsAsync(short code)
    {
        var sql = $"SELECT COUNT(*) FROM SL_Centers WHERE Code = {code}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }
    #endregion

    #region UserLink
    private async Task InsertUserLinkAsync(IReadOnlyCollection<ShoppingCenterUserLink> entity, short shoppingCenterCode)
    {
        // An empty collection writes nothing. Otherwise Dapper runs the INSERT once per link,
        // taking @UserCode from each element and the center code from the SQL text.
        if (entity.IsEmpty()) return;
        var sql = $@"INSERT INTO Sl_linkSL_Centers_User 
           (UserCode
           ,CodeSl_Centers) 
     VALUES
           (@UserCode
           ,{shoppingCenterCode}) ";
        await _connectionContext.ExecuteAsync(sql, entity);
    }

    private async Task DeleteUserLinkAsync(short shoppingCenterCode)
    {
        var sql = $"DELETE FROM Sl_linkSL_Centers_User WHERE CodeSl_Centers = {shoppingCenterCode} ";
        await _connectionContext.ExecuteAsync(sql);
    }

    private async Task<IEnumerable<int>> GetUserLinkAsync(short shoppingCenterCode)
    {
        var sql = $"SELECT UserCode FROM Sl_linkSL_Centers_User WHERE CodeSl_Centers = {shoppingCenterCode}";
        return await _connectionContext.QueryAsync<int>(sql);
    }
    #endregion

    /// <summary>
    /// The link join is limited to the current user, so for non-admins the Li.UserCode IS NOT NULL
    /// test keeps only centers linked to that user. A branch code above zero filters on the detail
    /// account's branch, which also drops centers without a detail account. A type keeps that State
    /// plus State 0; for example, type value 2 matches states 2 and 0. States other than 0, 1 and 2
    /// get a null TypeName.
    /// </summary>
    private string GetSql(ShoppingCenterType? type = null)
    {
        var loginInfo = _tokenHelper.LoginInfo;
        var branchCode = ((object)loginInfo.BranchCode).ToLong();
        var userCode = ((object)loginInfo.UserCode).ToLong();
        var isAdminUser = loginInfo.IsAdminUser;

        return @$"SELECT Sn.Code
      ,Sn.Name
      ,Summary = Sn.Tozihat
      ,DetailAccountCode = Sn.HesabNo
      ,DetailAccountName = Tf.Name         
      ,DetailAccountId = Tf.Id
      ,DetailAccountGroupCode = Tf.CodeMoain
      ,DetailAccountGroupName = Mo.Name
      ,Type = Sn.State
      ,TypeName = CASE 
                      WHEN Sn.State = 1 THEN N'{_translate.Buy}' 
                      WHEN Sn.State = 2 THEN N'{_translate.Sale}' 
                      WHEN Sn.State = 0 THEN N'{_translate.BuyAndSell}' 
                  END 
  FROM SL_Centers Sn
  LEFT JOIN TblTafzili Tf ON Tf.Code = Sn.HesabNo 
  LEFT JOIN Tblmoain Mo ON Mo.Code = Tf.CodeMoain
  LEFT JOIN Sl_linkSL_Centers_User Li ON Li.CodeSl_Centers = Sn.code 
                                     AND Li.UserCode = {userCode}
  WHERE 1=1 
  {(branchCode > 0 ? $"AND Tf.CodeShobeh = {branchCode}" : "")}
  {(!isAdminUser ? " AND Li.UserCode IS NOT NULL" : "")}
  {(type.HasValue ? $" AND (Sn.State = {(int)type.Value} OR Sn.State = 0)" : "")}";
    }
}
