using System.Linq.Expressions;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Groups;
using RENNOTIA.Valtelix.Infrastructure.Helper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group;

/// <summary>
/// Customer group settings in Club_GroupSetting, keyed by a short identity.
/// </summary>
public class ClubGroupSettingRepository : GenericRepository, IClubGroupSettingRepository
{
    public ClubGroupSettingRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
    }

    /// <summary>
    /// The identity the database gives the new row is written back to entity.Id and returned.
    /// </summary>
    public async Task<short> InsertAsync(ClubGroupSetting entity)
    {
        var sql = """
                  INSERT INTO Club_GroupSetting
                        (HasTimeLimit
                        ,PurchaseCount
                        ,TimeInterval
                        ,CanDowngrade
                        ,IsActive)
                  VALUES
                        (@HasTimeLimit
                        ,@PurchaseCount
                        ,@TimeInterval
                        ,@CanDowngrade
                        ,@IsActive);
                  SET @Id = SCOPE_IDENTITY()
                  """;

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Id));

        return entity.Id;
    }

    /// <summary>
    /// True when a row with the entity's Id was changed.
    /// </summary>
    public async Task<bool> UpdateAsync(ClubGroupSetting entity)
    {
        var sql = """
                  UPDATE Club_GroupSetting
                     SET HasTimeLimit = @HasTimeLimit
                        ,PurchaseCount = @PurchaseCount
                        ,TimeInterval = @TimeInterval
                        ,CanDowngrade = @CanDowngrade
                        ,IsActive = @IsActive
                   WHERE Id = @Id
                  """;

        return await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity)) > 0;
    }

    public async Task<bool> DeleteByIdentityAsync(short identity)
    {
        var sql = "DELETE FROM Club_GroupSetting WHERE Id = @Id";

        return await _connectionContext.ExecuteAsync(sql, new { Id = identity }) > 0;
    }

    /// <summary>
    /// The predicate becomes the WHERE clause; its columns carry the alias aliasMap gives
    /// ClubGroupSetting, or the type name when none is given, so the table takes that alias.
    /// </summary>
    public async Task<IEnumerable<ClubGroupSetting>> GetAsync(Expression<Func<ClubGroupSetting, bool>> predicate,
        Dictionary<string, string> aliasMap = null)
    {
        var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
        var alias = aliasMap != null && aliasMap.TryGetValue(nameof(ClubGroupSetting), out var mapped) ? mapped : nameof(ClubGroupSetting);

        var sql = $"""
                   SELECT {alias}.Id
                         ,{alias}.HasTimeLimit
                         ,{alias}.PurchaseCount
                         ,{alias}.TimeInterval
                         ,{alias}.CanDowngrade
                         ,{alias}.IsActive
                     FROM Club_GroupSetting {alias}
                   {whereClause}
                    ORDER BY {alias}.Id
                   """;

        return await _connectionContext.QueryAsync<ClubGroupSetting>(sql, parameters);
    }
}
