using System.Linq.Expressions;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;
using RENNOTIA.Valtelix.Infrastructure.Helper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group;

/// <summary>
/// Customer groups in Club_Group, each under one setting of Club_GroupSetting. A customer's
/// membership history is kept in Club_CustomerGroupHistory.
/// </summary>
public class ClubGroupRepository : GenericRepository, IClubGroupRepository
{
    public ClubGroupRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
    }

    /// <summary>
    /// The identity the database gives the new row is written back to entity.Id and returned.
    /// </summary>
    public async Task<int> InsertAsync(ClubGroup entity)
    {
        var sql = """
                  INSERT INTO Club_Group
                        (ClubGroupSettingId
                        ,GroupName
                        ,MinPurchase
                        ,MaxPurchase
                        ,MinPurchaseQuantity
                        ,MaxPurchaseQuantity)
                  VALUES
                        (@ClubGroupSettingId
                        ,@GroupName
                        ,@MinPurchase
                        ,@MaxPurchase
                        ,@MinPurchaseQuantity
                        ,@MaxPurchaseQuantity);
                  SET @Id = SCOPE_IDENTITY()
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Id));

        return entity.Id;
    }

    /// <summary>
    /// True when a row with the entity's Id was changed.
    /// </summary>
    public async Task<bool> UpdateAsync(ClubGroup entity)
    {
        var sql = """
                  UPDATE Club_Group
                     SET ClubGroupSettingId = @ClubGroupSettingId
                        ,GroupName = @GroupName
                        ,MinPurchase = @MinPurchase
                        ,MaxPurchase = @MaxPurchase
                        ,MinPurchaseQuantity = @MinPurchaseQuantity
                        ,MaxPurchaseQuantity = @MaxPurchaseQuantity
                   WHERE Id = @Id
                  """;

        return await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)) > 0;
    }

    public async Task<bool> DeleteByIdentityAsync(int identity)
    {
        var sql = "DELETE FROM Club_Group WHERE Id = @Id";

        return await _connectionContext.ExecuteAsync(sql, new { Id = identity }) > 0;
    }

    /// <summary>
    /// True when at least one of the listed groups was deleted.
    /// </summary>
    public async Task<bool> DeleteByIdentitiesAsync(List<int> identities)
    {
        var sql = "DELETE FROM Club_Group WHERE Id IN @Ids";

        return await _connectionContext.ExecuteAsync(sql, new { Ids = identities }) > 0;
    }

    /// <summary>
    /// Re-ranks customers into groups by their invoices; the procedure takes FromDate, ToDate,
    /// MinPurchase and CanDownGrade, and uses its own defaults for any that are not passed.
    /// </summary>
    public async Task<bool> UpdateCustmerClubGroupStatusBaseOnFactorAsync(Dictionary<string, object> parameters = null)
    {
        await _connectionContext.ExecuteSpAsync("Sp_Club_UpdateCustomerGroupStatusBaseOnFactor", parameters);

        return true;
    }

    /// <summary>
    /// The group of the customer's open membership (no end date), the latest one when several are
    /// open; null when the customer belongs to no group.
    /// </summary>
    public async Task<int?> GetLastGroupIdAsync(long audienceCode)
    {
        var sql = """
                  SELECT TOP 1 ClubGroupId
                    FROM Club_CustomerGroupHistory
                   WHERE UserCode = @AudienceCode
                     AND EndDate IS NULL
                   ORDER BY StartDate DESC, Id DESC
                  """;

        return await _connectionContext.QueryFirstOrDefaultAsync<int?>(sql, new { AudienceCode = audienceCode });
    }

    public async Task<IEnumerable<ClubGroup>> GetAsync()
    {
        return await GetAsync(x => true);
    }

    /// <summary>
    /// The predicate becomes the WHERE clause; its columns carry the alias aliasMap gives
    /// ClubGroup, or the type name when none is given, so the table takes that alias.
    /// </summary>
    public async Task<IEnumerable<ClubGroup>> GetAsync(Expression<Func<ClubGroup, bool>> predicate, Dictionary<string, string>? aliasMap = null)
    {
        var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
        var alias = aliasMap != null && aliasMap.TryGetValue(nameof(ClubGroup), out var mapped) ? mapped : nameof(ClubGroup);

        var sql = $"""
                   SELECT {alias}.Id
                         ,{alias}.ClubGroupSettingId
                         ,{alias}.GroupName
                         ,{alias}.MinPurchase
                         ,{alias}.MaxPurchase
                         ,{alias}.MinPurchaseQuantity
                         ,{alias}.MaxPurchaseQuantity
                     FROM Club_Group {alias}
                   {whereClause}
                    ORDER BY {alias}.Id
                   """;

        return await _connectionContext.QueryAsync<ClubGroup>(sql, parameters);
    }
}
