/*
 * Keeps shopping centers in Sl_Centers and their user links in Sl_linkSL_Centers_User, with
 * insert, update and delete each touching both tables. Every list and lookup runs through one
 * SELECT built from the current login. It limits rows to the login's branch, to centers linked to
 * the user unless the user is an admin, and optionally to a center type. Single-center reads pair
 * that query's row with every user code linked to the center.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Enums.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Sale;

internal sealed class ShoppingCenterRepository : GenericRepository, IShoppingCenterRepository
{
    private readonly ITranslate _translate;
    private readonly ITokenHelper _tokenHelper;

    public ShoppingCenterRepository(IConnectionContext connectionContext, ITranslate translate, ITokenHelper tokenHelper) : base(connectionContext)
    {
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task InsertAsync(ShoppingCenter entity)
    {
        // A non-positive Code is replaced by MAX(code)+1 in the same batch, and the Output binding
        // writes the final code back to entity.Code.
        var sql = (entity.Code <= 0 ? "SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_Centers ) " : "") + @"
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
        // Links are written after the center so entity.Code already holds the code just assigned.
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
        // Deleting then reinserting makes the entity's collection the complete set of links; an
        // empty collection leaves the center with none.
        await DeleteUserLinkAsync(entity.Code);
        await InsertUserLinkAsync(entity.UserLinks, entity.Code);
    }

    public async Task DeleteAsync(short code)
    {
        await DeleteUserLinkAsync(code);
        var sql = $"DELETE FROM Sl_Centers WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<ShoppingCenterDetailDto> GetAsync(short code)
    {
        // The built query ends inside a WHERE clause, so the code condition is appended with AND.
        // A center outside the branch, user or type limits therefore comes back as a null
        // ShoppingCenter, yet its user codes are still loaded.
        var sql = $@"{GetSql()}
AND Sn.Code = {code}";
        var shoppingCenter=await _connectionContext.QueryFirstOrDefaultAsync<ShoppingCenterDto>(sql);
        var userLinks = await GetUserLinkAsync(code);

        return new ShoppingCenterDetailDto
        {
            ShoppingCenter=shoppingCenter,
            UserCodes= userLinks
        };
    }

    public async Task<ResultSet<ShoppingCenterDto>> GetAllAsync(ShoppingCenterType? type = null, string filter = null, string sort = null, int pageNo = 0)
    {
        // Without a caller-supplied sort, the highest codes come first.
        sort ??= "Code DESC";
        var sql = GetSql(type);

        return await GetAllAsync<ShoppingCenterDto>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(ShoppingCenterType? type = null, string search = null, string selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode);
        var filter = GetFilterCombo(search);
        var sql = $"{GetSql(type)}";

        return await GetAllAsync<CodeNameModel>(sql, filter, 1, sort, "Code,Name");
    }

    public async Task<short> GetMaxCodeAsync()
    {
        // Returns one past the largest code, or 1 for an empty table.
        var sql = $"SELECT ISNULL(MAX(code),0)+1 FROM Sl_Centers";

        return await _connectionContext.ExecuteScalarAsync<short>(sql);
    }

    public async Task<bool> HasLinkDetailAccountAsync(long detailAccountCode)
    {
        var sql = $@"SELECT COUNT(*) 
  FROM SL_Centers 
 WHERE HesabNo = {detailAccountCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> IsEntityExistsAsync(short code)
    {
        var sql = $"SELECT COUNT(*) FROM SL_Centers WHERE Code = {code}";

        return (await _connectionContext.ExecuteScalarAsync<long>(sql) > 0);
    }

    private async Task InsertUserLinkAsync(IReadOnlyCollection<ShoppingCenterUserLink> entity, short shoppingCenterCode)
    {
        if (entity.IsEmpty())
            return;

        var sql = $@"INSERT INTO Sl_linkSL_Centers_User 
           (UserCode
           ,CodeSl_Centers) 
     VALUES
           (@UserCode
           ,{shoppingCenterCode}) ";
        // Passing the collection makes Dapper run the INSERT once per link, binding each element's
        // UserCode while the center code is written into the text.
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

    private string GetSql(ShoppingCenterType? type = null)
    {
        // A positive branch code limits centers to detail accounts of that branch, and the user
        // code drives the link join that hides unlinked centers from non-admin users.
        var branchCode = _tokenHelper.LoginInfo.BranchCode.ToLong();
        var userCode = _tokenHelper.LoginInfo.UserCode.ToLong();
        var isAdminUser = _tokenHelper.LoginInfo.IsAdminUser;

        // TypeName gets translated labels for states 1, 2 and 0; a type filter also keeps state 0
        // rows, so a type whose value is 2 returns states 2 and 0. The branch test reads Tf, so
        // with a positive branch code, centers without a matching TblTafzili row are excluded.
        return $@"SELECT Sn.Code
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
