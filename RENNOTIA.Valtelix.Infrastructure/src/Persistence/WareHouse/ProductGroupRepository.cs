/*
 * Reads and writes product groups in Kala_Grp, a tree linked by ParentCode, and answers checks on
 * it: whether a code or parent exists, whether a group still has products or subgroups, and how
 * deep a new child would sit. The listing queries join each group to its parent and grandparent,
 * so concatenated ids cover at most three levels, the same depth CheckTreeLevelAsync allows.
 * CheckCodeExistsAsync and CheckParentExistsAsync return true when a row exists. The other checks
 * return true when their count is zero or the level test passes.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ProductGroupRepository : GenericRepository, IProductGroupRepository
{
    public ProductGroupRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task<long> InsertAsync(Kala_Grp entity)
    {
        // A positive code is kept; otherwise MAX+1 is used, which is 1 for an empty table. SELECT
        // @Code returns the code actually written, and IsServices is always stored as 0.
        var sql = @$" 
                {(entity.Code > 0 ? $"SET @Code = {entity.Code}": "SET @Code = (SELECT ISNULL(MAX(Code),0) + 1 FROM Kala_Grp ) ") } 
                INSERT INTO Kala_Grp
                           (Code
                           ,Name
                           ,ParentCode
                           ,Id
                           ,IsServices) 
                     VALUES
                           (@Code
                           ,@Name
                           ,@ParentCode
                           ,@Id
                           ,0) 
                SELECT @Code
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql, entity);
    }

    public async Task UpdateAsync(Kala_Grp entity)
    {
        // Only the name and id change; the group's parent is never moved here.
        var sql = @$" 
                UPDATE Kala_Grp 
                   SET Name = @Name
                      ,Id = @Id
                 WHERE Code = @Code
            ";

        await _connectionContext.ExecuteAsync(sql, entity);
    }

    public async Task DeleteAsync(long code)
    {
        var sql = @$" DELETE Kala_Grp WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<IEnumerable<Application.DTOs.WareHouse.ProductGroup.ProductGroupDto>> GetAllAsync(
        Application.Features.WareHouse.ProductGroup.Queries.GetAllProductGroupQuery request)
    {
        // FullId joins the grandparent, parent and own ids, treating missing levels as empty: "1",
        // "02" and "5" give "1025". ChildCount and ProductCount count direct children only.
        // HasSubGroup true keeps groups that have subgroups, false keeps leaves, and null keeps
        // all.
        var sql = @$" 
                SELECT G1.Code
                      ,G1.Name 
                      ,G1.ParentCode  
                      ,ChildCount =  Gr.ChildCount 
                      ,G1.Id
                      ,ProductCount = Pr.ProductCount
                      ,FullName = G1.FullNamePath
					  ,FullId =  ISNULL(G3.Id,'') + ISNULL(G2.Id,'') + ISNULL(G1.Id,'') 
                  FROM Kala_grp G1
				  LEFT JOIN Kala_Grp G2 ON G2.Code = G1.ParentCode
				  LEFT JOIN Kala_Grp G3 ON G3.Code = G2.ParentCode
                  OUTER APPLY (
                                SELECT ChildCount = COUNT(*)
                                  FROM Kala_grp
                                 WHERE ParentCode = G1.Code
                              ) Gr   
                  OUTER APPLY (
                                SELECT ProductCount = COUNT(*)
                                  FROM Kala
                                 WHERE ParentCode = G1.Code
                              ) Pr
                 WHERE 1=1
                 {(request.HasSubGroup != null ? "AND Gr.ChildCount " + (request.HasSubGroup.Value ? "<>" : "=") + " 0" : "")    }
            ";

        sql = GetSqlPaging(sql, request.Filter, request.PageNo, request.Sort,null,100);

        return await _connectionContext.QueryAsync<Application.DTOs.WareHouse.ProductGroup.ProductGroupDto>(sql);
    }

    public async Task<ResultSet<Application.DTOs.WareHouse.ProductGroup.ProductGroupItemDto>> GetItemsAsync(string? search = null,
        string? selectedCode = null)
    {
        var sort = GetSortCombo(selectedCode, "Name");

        var filter = GetFilterCombo(search, "Code", "Name");

        // Offers only leaf groups and always asks for page 1. Id is built from the same three
        // levels as FullId in GetAllAsync.
        var sql = @$"SELECT 
   Code,
   Name = FullNamePath,
   Id = G2.Id
FROM Kala_grp G1
OUTER APPLY (
   SELECT 
       ChildCount = COUNT(*)
   FROM Kala_grp
   WHERE ParentCode = G1.Code
) Gr   
OUTER APPLY (
   SELECT Id = ISNULL(T3.Id,'') + ISNULL(T2.Id,'') + ISNULL(T1.Id,'') 
   FROM Kala_Grp T1 
   LEFT JOIN Kala_Grp T2 ON T2.Code = T1.ParentCode
   LEFT JOIN Kala_Grp T3 ON T3.Code = T2.ParentCode
   WHERE T1.Code = G1.Code
) G2
WHERE Gr.ChildCount = 0";
        return await GetAllAsync<Application.DTOs.WareHouse.ProductGroup.ProductGroupItemDto>(sql, filter, 1, sort);
    }

    public async Task<Application.DTOs.WareHouse.ProductGroup.ProductGroupDto?> GetAsync(long code)
    {
        // Reuses the list query with a Code filter and returns its first row, or null when the
        // code is missing.
        var request = new Application.Features.WareHouse.ProductGroup.Queries.GetAllProductGroupQuery
        {
            Filter = $"WHERE Code ={code}"
        };

        return (await GetAllAsync(request)).FirstOrDefault();

    }

    public async Task<long> GetMaxCodeAsync()
    {
        // Gives 1 for an empty table; InsertAsync computes the same value inside its own batch.
        var sql = @"SELECT ISNULL(MAX(Code),0) + 1 FROM Kala_Grp ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    public async Task<long?> GetParentCodeAsync(long code)
    {
        var sql = $"SELECT ParentCode FROM Kala_Grp WHERE Code = {code}";

        // Null both for a root group and for a code that does not exist.
        return await _connectionContext.ExecuteScalarAsync<long?>(sql);
    }

    public async Task<bool> CheckCodeExistsAsync(long code)
    {
        var sql = $"SELECT COUNT(*) FROM kala_Grp WHERE Code = {code}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task<bool> CheckParentExistsAsync(long parentCode)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala_Grp 
                 WHERE Code = {parentCode}                   
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// True means no product has this group as its parent.
    /// </summary>
    public async Task<bool> CheckParentLinkedProductAsync(long parentCode)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala 
                 WHERE ParentCode = {parentCode}
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) <= 0;
    }

    public async Task<bool> CheckTreeLevelAsync(long parentCode)
    {
        // True when a child may be added under parentCode without going past three levels. No row
        // (the parent is a root or does not exist) and a grandparent without a parent both read as
        // 0. The result is above 0 only when the parent's grandparent slot holds a code. With A a
        // root, B under A and C under B, A and B pass and C fails.
        var sql = $@"
                SELECT T2.ParentCode 
                  FROM Kala_Grp T1
                  LEFT JOIN Kala_Grp T2 ON T2.Code = T1.ParentCode
                 WHERE T1.Code = {parentCode} 
                   AND T1.ParentCode IS NOT NULL
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) <= 0;
    }

    /// <summary>
    /// True when the group has no child groups.
    /// </summary>
    public async Task<bool> CheckSubGroupAsync(long code)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala_Grp 
                 WHERE ParentCode = {code}
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) <= 0;
    }

}
