/*
 * Stores campaigns in Club_Campaign, their discount rows in Club_CampaignDiscount and each
 * discount's product target rows in Club_CampaignTarget, and reads them back as DTOs. Writes go
 * parent first: the campaign insert reads its new identity back into the entity, that key is set
 * on each discount, and each discount's own new key is set on its targets. Updates and deletes
 * remove child rows before touching the campaign row, with targets removed before discounts
 * because targets are found through their discount rows. Reads either load one campaign with
 * nested per-discount queries, page header rows through the inherited GetAllAsync<T>, or flatten
 * everything into one joined query that is folded back into a tree.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;
using RENNOTIA.Valtelix.Infrastructure.Helper;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub;

/// <summary>
/// All SQL runs through _connectionContext, which comes from the primary constructor by way of
/// GenericRepository, as does the paging helper GetAllAsync&lt;T&gt; used below.
/// </summary>
internal sealed class CampaignRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), ICampaignRepository
{
    /// <summary>
    /// Inserts the campaign, then each discount in turn, and for each discount its targets, with
    /// one statement per row.
    /// </summary>
    public async Task InsertAsync(Campaign entity)
    {
        #region sql
        var sql = """
                      INSERT INTO Club_Campaign
                            (Name
                            ,Description
                            ,StartDate
                            ,StartTime
                            ,EndDate
                            ,EndTime
                            ,IsActive
                            ,TaskCode)
                      VALUES
                            (@Name
                            ,@Description
                            ,@StartDate
                            ,@StartTime
                            ,@EndDate
                            ,@EndTime
                            ,@IsActive
                            ,@TaskCode);
                  SET @Id = SCOPE_IDENTITY()
                  """;
        #endregion
        // The Output mapping copies the @Id set by SCOPE_IDENTITY back into entity.Id, so the
        // discount loop below can use the new key.
        await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity).Output(entity, x => x.Id));

        if (entity.Discounts != null)
        {
            foreach (var discount in entity.Discounts)
            {
                // The parent id must be set before the insert because @CampaignId is read from the
                // discount itself.
                discount.SetParentId(entity.Id);
                await InsertDiscountAsync(discount);
            }
        }
    }
    /// <summary>
    /// Rewrites the campaign columns and replaces its children rather than merging them: all
    /// existing targets and discounts are deleted and the entity's current discounts are inserted
    /// again with new identities.
    /// </summary>
    public async Task<bool> UpdateAsync(Campaign entity)
    {
        #region sql
        var sql = """
                        UPDATE Club_Campaign  
                           SET Name = @Name
                             ,Description = @Description
                             ,StartDate = @StartDate
                             ,StartTime = @StartTime
                             ,EndDate = @EndDate  
                             ,EndTime = @EndTime
                             ,IsActive = @IsActive
                        WHERE Id = @Id
                  """;
        #endregion
        // TaskCode is not in the SET list, so a campaign keeps the task code it was inserted with.
        var affectedRows = await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity));

        // Targets must go first because their delete finds rows through Club_CampaignDiscount;
        // deleting discounts first would leave that subquery empty. The child rewrite runs
        // whatever the UPDATE count was.
        await DeleteTargetAsync(entity.Id);
        await DeleteDiscountAsync(entity.Id);
        if (entity.Discounts != null)
        {
            foreach (var discount in entity.Discounts)
            {
                discount.SetParentId(entity.Id);
                await InsertDiscountAsync(discount);
            }
        }

        // The flag reflects only whether the campaign row itself matched @Id, not the child rows.
        return affectedRows > 0;
    }
    /// <summary>
    /// Uses the same child-first order as UpdateAsync, then removes the campaign; returns false
    /// when no campaign row had that id.
    /// </summary>
    public async Task<bool> DeleteByIdentityAsync(int identity)
    {
        await DeleteTargetAsync(identity);
        await DeleteDiscountAsync(identity);

        #region sql
        var sql = """
                        DELETE FROM Club_Campaign WHERE Id = @Id
                  """;
        #endregion

        var affectedRows = await _connectionContext.ExecuteAsync(sql, new { Id = identity });

        return affectedRows > 0;
    }
    public async Task<int> GetTaskCodeAsync(int id)
    {
        #region sql
        var sql = """
                          SELECT TaskCode FROM Club_Campaign WHERE Id = @Id
                   """;
        #endregion

        // A null from the query, whether from no matching row or a NULL TaskCode column, comes
        // back as 0.
        return (await _connectionContext.QueryFirstOrDefaultAsync<int?>(sql, new { Id = id })) ?? 0;
    }


    /// <summary>
    /// Finds the campaign that owns a task code; the scalar read takes the first column of the
    /// first row returned.
    /// </summary>
    public async Task<int> GetIdByTaskCodeAsync(int taskCode)
    {
        #region sql
        var sql = """
                          SELECT Id FROM Club_Campaign WHERE TaskCode = @TaskCode
                   """;
        #endregion

        return await _connectionContext.ExecuteScalarAsync<int>(sql, new { TaskCode = taskCode });
    }

    /// <summary>
    /// Costs one query for the campaign, one for its discounts and one per discount for targets, so
    /// a campaign with 3 discounts takes 1 + 1 + 3 = 5 round trips.
    /// </summary>
    public async Task<CampaignDto> GetByIdentity(int id)
    {
        #region sql
        var sql = """
             SELECT 
                 Id,
                 Name,
                 Description,
                 StartDate,
                 StartTime,
                 EndDate,
                 EndTime,
                 IsActive,
                 TaskCode
             FROM Club_Campaign
             WHERE Id = @Id
             """;
        #endregion

        // When no campaign matches, result is null and is returned as it is.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<CampaignDto>(sql, new { Id = id });

        if (result != null)
            result.Discounts = await GetDiscountsAsync(id);

        return result;
    }
    public async Task<ResultSet<CampaignHeaderDto>> GetAllAsync(
        System.Linq.Expressions.Expression<Func<CampaignHeaderDto, bool>> predicate,
        string filter,
        string sort,
        int pageNo)
    {
        #region DtoAlias
        // Maps the DTO type name to the alias C, matching the alias given to Club_Campaign in the
        // FROM clause below.
        var aliasMap = new Dictionary<string, string>
        {
            [nameof(CampaignHeaderDto)] = "C"
        };
        #endregion

        // The converter's clause is spliced into the SQL text while its values travel separately
        // in parameters. Filter, sort and pageNo are handed unchanged to the inherited
        // GetAllAsync<T>.
        var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);

        #region sql
        var sql = $"""
             SELECT 
                 Id,
                 Name,
                 Description,
                 StartDate,
                 StartTime,
                 EndDate,
                 EndTime,
                 IsActive
             FROM Club_Campaign C
             {whereClause}
             """;
        #endregion

        return await GetAllAsync<CampaignHeaderDto>(sql, filter, pageNo, sort, null, parameters);
    }

    public async Task<IEnumerable<Campaign>> GetAsync(System.Linq.Expressions.Expression<Func<Campaign, bool>> predicate, Dictionary<string, string> aliasMap = null)
    {
        var (whereClause, parameters) = ExpressionToSqlConverter.Convert(predicate, aliasMap);
        // With no map, or a map lacking a Campaign entry, the table alias falls back to the type
        // name "Campaign". The same map is also handed to the converter above.
        var alias = aliasMap != null && aliasMap.TryGetValue(nameof(Campaign), out var mapped) ? mapped : nameof(Campaign);

        #region sql
        var sql = $"""
             SELECT 
                 Id,
                 Name,
                 Description,
                 StartDate,
                 EndDate
             FROM Club_Campaign {alias}
             {whereClause}
             ORDER BY Id
             """;
        #endregion

        // Only Id, Name, Description, StartDate and EndDate are selected, so the remaining
        // Campaign members, including discounts, are not filled by this query.
        return await _connectionContext.QueryAsync<Campaign>(sql, parameters);
    }

    /// <summary>
    /// Returns campaigns with their discounts, targets and task conditions from a single joined
    /// query, narrowed by whichever optional filters are given.
    /// </summary>
    public async Task<IEnumerable<CampaignDto>> GetAllByDetailAsync(
        DateTime? startDate = null,
        DateTime? endDate = null,
        bool? isActive = null)
    {
        var whereClauses = new List<string>();
        var parameters = new global::Dapper.DynamicParameters();

        if (startDate != null)
        {
            whereClauses.Add("C.StartDate >= @StartDate");
            parameters.Add("StartDate", startDate.Value);
        }

        if (endDate != null)
        {
            whereClauses.Add("C.EndDate <= @EndDate");
            parameters.Add("EndDate", endDate.Value);
        }

        if (isActive != null)
        {
            whereClauses.Add("C.IsActive = @IsActive");
            parameters.Add("IsActive", isActive.Value);
        }



        // With startDate and isActive given, this yields "WHERE C.StartDate >= @StartDate AND
        // C.IsActive = @IsActive". With no filter it is empty and every campaign is read. The
        // filters test only campaign columns, so a matching campaign comes back with all of its
        // discounts.
        var whereClause = whereClauses.Any() ? "WHERE " + string.Join(" AND ", whereClauses) : string.Empty;

        #region sql
        // The LEFT JOINs yield one row per campaign, discount, target and condition combination.
        // Conditions join on the campaign's TaskCode independently of discounts, so each condition
        // repeats on every discount and target row. DiscountId, TargetId and ConditionCode start
        // the sections named in splitOn, and the repeated plain Dis.Id and Ta.Id columns fill the
        // Id of the discount and target DTOs.
        var sql = $"""
             SELECT 
                 C.Id, C.Name, C.[Description], C.StartDate, C.EndDate, C.IsActive, C.TaskCode, 
                 C.StartTime, C.EndTime,
                 Dis.Id AS DiscountId, 
                 Dis.Id,
                 Dis.CampaignId, 
                 Dis.IsPercent, 
                 Dis.StartDate AS DiscountStartDate, 
                 Dis.StartDate,
                 Dis.EndDate AS DiscountEndDate, 
                 Dis.EndDate,
                 Dis.Amount, 
                 Dis.MaxAmount, 
                 Dis.IsActive AS DiscountIsActive, 
                 Dis.[Description] AS DiscountDescription, 
                 Dis.MinPurchaseAmount,
                 Ta.Id AS TargetId,
                 Ta.Id ,  
                 Ta.CampaignDiscountId, 
                 Ta.ProductCode AS Code, 
                 Ta.ProductPropertyCode AS PropertyCode, 
                 Ta.CategoryCode AS GroupCode,
                 Ka.[Name] AS Name,
                 Cat.[Name] AS GroupName, 
                 U.Code AS UnitCode, 
                 U.[Name] AS UnitName,
                 Gn.Code AS ConditionCode, 
                 Gn.FieldName, 
                 Gn.Operator, 
                 Gn.LogicalOperator, 
                 Gn.OperandValue1, 
                 Gn.OperandValue2, 
                 Gn.FieldType
             FROM dbo.Club_Campaign AS C
             LEFT OUTER JOIN dbo.Club_CampaignDiscount AS Dis ON C.Id = Dis.CampaignId
             LEFT OUTER JOIN dbo.Club_CampaignTarget AS Ta ON Dis.Id = Ta.CampaignDiscountId
             LEFT OUTER JOIN dbo.Kala AS Ka ON Ta.ProductCode = Ka.Code
             LEFT OUTER JOIN dbo.Kala_Unit AS U ON Ka.Unit = U.Code
             LEFT OUTER JOIN dbo.Res_MenuCategory AS Cat ON Ta.CategoryCode = Cat.Code
             LEFT OUTER JOIN dbo.Gn_TaskList_Condition AS Gn ON C.TaskCode = Gn.TaskCode
             {whereClause}
             ORDER BY C.Id, Dis.Id, Ta.Id
             """;
        #endregion

        // discountDict spans all campaigns and is keyed by discount Id. Each discount row carries
        // a single CampaignId, so one key never belongs to two campaigns.
        var campaignDict = new Dictionary<int, CampaignDto>();
        var discountDict = new Dictionary<int, CampaignDiscountDto>();

        await _connectionContext
            .QueryAsync<CampaignDto, CampaignDiscountDto, CampaignTargetDto, RENNOTIA.Valtelix.Application.DTOs.General.UserTask.UserTaskConditionNewDto, CampaignDto>(
                sql,
                (campaign, discount, target, condition) =>
                {
                    // The first row for a campaign stores that instance and creates its lists.
                    // Later rows with the same Id reuse the stored instance, and the campaign
                    // object built for those rows is dropped.
                    if (!campaignDict.TryGetValue(campaign.Id, out var currentCampaign))
                    {
                        currentCampaign = campaign;
                        currentCampaign.Discounts = new List<CampaignDiscountDto>();
                        currentCampaign.Conditions = new List<RENNOTIA.Valtelix.Application.DTOs.General.UserTask.UserTaskConditionNewDto>();
                        campaignDict.Add(currentCampaign.Id, currentCampaign);
                    }

                    // A row with no discount gives a null or zero-Id discount and is skipped here,
                    // so a campaign without discounts still comes back with an empty Discounts
                    // list.
                    if (discount != null && discount.Id > 0)
                    {
                        if (!discountDict.TryGetValue(discount.Id, out var currentDiscount))
                        {
                            currentDiscount = discount;
                            currentDiscount.Targets = new List<CampaignTargetDto>();

                            ((List<CampaignDiscountDto>)currentCampaign.Discounts).Add(currentDiscount);
                            discountDict.Add(currentDiscount.Id, currentDiscount);
                        }

                        // Targets are matched on Code and PropertyCode. A discount with 2 targets
                        // on a campaign with 3 conditions produces 6 rows, so each target is seen
                        // 3 times but added once.
                        if (target != null && target.Code > 0)
                        {
                            var targets = (List<CampaignTargetDto>)currentDiscount.Targets;
                            if (!targets.Any(t => t.Code == target.Code && t.PropertyCode == target.PropertyCode))
                            {
                                targets.Add(target);
                            }
                        }
                    }

                    // The four-field match keeps one copy of each condition: 3 conditions spread
                    // over 6 rows still yield 3. Conditions that differ only in LogicalOperator or
                    // FieldType collapse into one.
                    if (condition != null && !string.IsNullOrEmpty(condition.FieldName))
                    {
                        var conditions = (List<RENNOTIA.Valtelix.Application.DTOs.General.UserTask.UserTaskConditionNewDto>)currentCampaign.Conditions;
                        if (!conditions.Any(c =>
                                c.FieldName == condition.FieldName &&
                                c.Operator == condition.Operator &&
                                c.OperandValue1 == condition.OperandValue1 &&
                                c.OperandValue2 == condition.OperandValue2))
                        {
                            conditions.Add(condition);
                        }
                    }

                    // The mapped sequence Dapper builds is discarded; campaignDict holds the
                    // assembled result.
                    return currentCampaign;
                },
                splitOn: "DiscountId,TargetId,ConditionCode",
                param: parameters);


        // Each campaign appears once, however many joined rows it spanned.
        return campaignDict.Values;
    }
    private async Task InsertDiscountAsync(Campaign_Discount entity)
    {
        #region sql
        var sql = """
                  INSERT INTO Club_CampaignDiscount(
                     CampaignId,
                     MinPurchaseAmount,
                     Amount,
                     IsPercent,
                     MaxAmount,
                     StartDate,
                     EndDate,
                     IsActive)
                  VALUES(
                     @CampaignId,
                     @MinPurchaseAmount,
                     @Amount,
                     @IsPercent,
                     @MaxAmount,
                     @StartDate,
                     @EndDate,
                     @IsActive)
                  SET @Id = SCOPE_IDENTITY()
                  """;
        #endregion

        await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity).Output(entity, x => x.Id));

        if (entity.Targets != null)
        {
            foreach (var target in entity.Targets)
            {
                // Sets CampaignDiscountId on the target before its insert reads it as a parameter.
                target.SetParentId(entity.Id);
                await InsertTargetAsync(target);
            }
        }
    }

    private async Task InsertTargetAsync(Campaign_Target entity)
    {
        #region sql
        var sql = """
                  INSERT INTO Club_CampaignTarget(
                     CampaignDiscountId,
                     ProductCode,
                     ProductPropertyCode)
                  VALUES(
                     @CampaignDiscountId,
                     @ProductCode,
                     @ProductPropertyCode)
                  SET @Id = SCOPE_IDENTITY()
                  """;
        #endregion

        // Reads the new target identity back into entity.Id in the same way as the campaign and
        // discount inserts.
        await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity).Output(entity, x => x.Id));
    }

    private async Task DeleteDiscountAsync(int campaignId)
    {
        #region sql
        // Removes every discount of the campaign. It must run after DeleteTargetAsync, whose
        // subquery depends on these rows.
        var sql = """"
                  DELETE Club_CampaignDiscount WHERE CampaignId = @CampaignId
                  """";
        #endregion

        await _connectionContext.ExecuteAsync(sql, new { CampaignId = campaignId });
    }

    private async Task DeleteTargetAsync(int campaignId)
    {
        #region sql
        // Reaches targets only through discounts that still carry @CampaignId, so it must run
        // while those discount rows exist.
        var sql = """"
                  DELETE Club_CampaignTarget WHERE CampaignDiscountId IN (SELECT Id FROM Club_CampaignDiscount WHERE CampaignId = @CampaignId)
                  """";
        #endregion

        await _connectionContext.ExecuteAsync(sql, new { CampaignId = campaignId });
    }

    private async Task<IEnumerable<CampaignDiscountDto>> GetDiscountsAsync(int campaignId)
    {
        #region sql
        var sql = """"
                   SELECT
                      Id,
                      CampaignId,
                      MinPurchaseAmount,
                      Amount,
                      IsPercent,
                      MaxAmount,
                      StartDate,
                      EndDate,
                      IsActive
                   FROM Club_CampaignDiscount 
                   WHERE CampaignId = @CampaignId
                  """";
        #endregion

        // Each returned discount then gets its Targets from a separate query, run one after
        // another.
        var result = await _connectionContext.QueryAsync<CampaignDiscountDto>(sql, new { CampaignId = campaignId });

        foreach (var item in result)
        {
            item.Targets = await GetTargetsAsync(item.Id);
        }

        return result;
    }

    private async Task<IEnumerable<CampaignTargetDto>> GetTargetsAsync(int campaignDiscountId)
    {
        #region sql
        // Id joins the product's Shenaseh with the property code when one is set: Shenaseh A10
        // with property 5 gives "A10-5". When ProductPropertyCode is NULL, '-' + NULL is NULL,
        // ISNULL turns it into '', and the Id is just "A10". The name comes from the property row
        // when one exists, otherwise from the product. The INNER JOINs drop any target whose
        // product, unit or group row is missing.
        var sql = """"
                   SELECT
                      Id = Ka.Shenaseh + ISNULL('-' + CAST(C.ProductPropertyCode as varchar),''),
                      Code = C.ProductCode,
                      PropertyCode = C.ProductPropertyCode,
                      Name = ISNULL(Pr.Name,Ka.Name),
                      GroupCode = Ka.ParentCode,
                      GroupName = G.Name,
                      UnitCode = Ka.Unit,
                      UnitName = Un.Name
                   FROM Club_CampaignTarget C
                   INNER JOIN Kala Ka ON Ka.Code = C.ProductCode
                   INNER JOIN Kala_Unit Un ON Un.Code = Ka.Unit   
                   INNER JOIN Kala_Grp G ON G.Code = Ka.ParentCode
                   LEFT JOIN An_PartProperty Pr ON Pr.Code = C.ProductPropertyCode  
                   WHERE CampaignDiscountId = @CampaignDiscountId
                  """";
        #endregion

        return await _connectionContext.QueryAsync<CampaignTargetDto>(sql, new { CampaignDiscountId = campaignDiscountId });
    }
}
