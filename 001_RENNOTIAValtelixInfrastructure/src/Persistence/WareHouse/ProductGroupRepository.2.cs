using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class ProductGroupRepository : GenericRepository, IProductGroupRepository
{
    #region Ctor
    public ProductGroupRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }
    #endregion

    #region Insert

    /// <summary>
    /// ایجاد گروه کالا
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task<long> InsertAsync(Kala_Grp entity)
    {
        var sql = $@" 
                {(entity.Code > 0 ? $"SET @Code = {entity.Code}" : "SET @Code = (SELECT ISNULL(MAX(Code),0) + 1 FROM Kala_Grp ) ")} 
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
    #endregion

    #region Update

    /// <summary>
    /// ویرایش گروه کالا
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task UpdateAsync(Kala_Grp entity)
    {
        var sql = $@" 
                UPDATE Kala_Grp 
                   SET Name = @Name
                      ,Id = @Id
                 WHERE Code = @Code
            ";
        await _connectionContext.ExecuteAsync(sql, entity);
    }
    #endregion

    #region Delete

    /// <summary>
    /// حذف گروه کالا
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task DeleteAsync(long code)
    {
        var sql = $@" DELETE Kala_Grp WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }

    #endregion

    #region Get
    /// <summary>
    /// واکشی لیست گروه های کالا
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    public async Task<IEnumerable<ProductGroupDto>> GetAllAsync(GetAllProductGroupQuery request)
    {
        var sql = $@" 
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
                 {(request.HasSubGroup.HasValue ? $"AND Gr.ChildCount {(request.HasSubGroup.Value ? "<>":"=")} 0" :"")}
            ";
        sql = GetSqlPaging(sql,request.Filter,request.PageNo,request.Sort,null,100);
        return await _connectionContext.QueryAsync<ProductGroupDto>(sql);
    }
    
    /// <summary>
    /// واکشی لیست گروه های کالا
    /// </summary>
    /// <param name="search"></param>
    /// <param name="selectedCode"></param>
    /// <returns></returns>
    public async Task<ResultSet<ProductGroupItemDto>> GetItemsAsync(string search = null, string selectedCode = null)
    {
        var sortBy = GetSortCombo(selectedCode);
        var filterParam = GetFilterCombo(search,"Code","Name");
        var sql = @"SELECT 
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
        return await GetAllAsync<ProductGroupItemDto>(sql,filterParam,1,sortBy);
    }

    /// <summary>
    /// واکشی گروه کالا
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<ProductGroupDto> GetAsync(long code)
    {

        var query = new GetAllProductGroupQuery
        {
            Filter = $"WHERE Code ={code}"
        };
        return (await GetAllAsync(query)).FirstOrDefault();
    }

    /// <summary>
    /// واکشی حداکثر کد
    /// </summary>
    /// <returns></returns>
    public async Task<long> GetMaxCodeAsync()
    {
        var sql=@"SELECT ISNULL(MAX(Code),0) + 1 FROM Kala_Grp ";
        return await _connectionContext.ExecuteScalarAsync<long>(sql);
    }

    /// <summary>
    /// واکشی کد گروه والد
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<long?> GetParentCodeAsync(long code)
    {
        var sql=$"SELECT ParentCode FROM Kala_Grp WHERE Code = {code}";
        return await _connectionContext.ExecuteScalarAsync<long?>(sql);
    }


    #endregion

    #region Validation
    /// <summary>
    /// بررسی نام تکراری
    /// </summary>
    /// <param name="name"></param>
    /// <param name="parentCode"></param>
    /// <returns></returns>
    public async Task<bool> CheckDuplicateNameAsync(string name, long? parentCode,long? code=null)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM kala_Grp 
                 WHERE LTRIM(RTRIM(name)) = @Name 
                   AND ParentCode {(!parentCode.HasValue ? "IS NULL":" = @ParentCode")}
                   {(code.HasValue ? "AND Code <> @Code":"")}
            ";
        var param = new
        {
            Name = name,
            Code = code,
            ParentCode = parentCode
        };
        return await _connectionContext.ExecuteScalarAsync<long>(sql,param) <= 0;
    }

    /// <summary>
    /// بررسی کد گروه
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<bool> CheckCodeExistsAsync(long code)
    {
        var sql = $"SELECT COUNT(*) FROM kala_Grp WHERE Code = {code}";
        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    /// <summary>
    /// بررسی گروه زیرشاخه
    /// </summary>
    /// <param name="parentCode"></param>
    /// <returns></returns>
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
    /// بررسی کالاهای متصل به گروه کالا
    /// </summary>
    /// <param name="parentCode"></param>
    /// <returns></returns>
    public async Task<bool> CheckParentLinkedProductAsync(long parentCode)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala 
                 WHERE ParentCode = {parentCode}
            ";
        return  await _connectionContext.ExecuteScalarAsync<long>(sql) <= 0;
    }

    /// <summary>
    /// بررسی گروه سطوح شاخه درختی کالا
    /// </summary>
    /// <param name="parentCode"></param>
    /// <returns></returns>
    public async Task<bool> CheckTreeLevelAsync(long parentCode)
    {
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
    /// بررسی یکتایی شناسه گروه
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parentCode"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<bool> CheckDuplicateIdAsync(string id, long? parentCode,long? code=null)
    {
        if (id.IsEmpty())
            return true;
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala_Grp 
                 WHERE Id = @Id 
                   AND ParentCode {(!parentCode.HasValue ? "IS NULL":" = @ParentCode")}
                   {(code.HasValue ? "AND Code <> @Code":"")}
            ";
        var param = new
        {
            Id = id,
            Code = code,
            ParentCode = parentCode
        };
        return await _connectionContext.ExecuteScalarAsync<long>(sql,param) <= 0;
    }

    /// <summary>
    /// بررسی زیر گروه های کالا
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<bool> CheckSubGroupAsync(long code)
    {
        var sql = $@"
                SELECT COUNT(*) 
                  FROM Kala_Grp 
                 WHERE ParentCode = {code}
            ";
        return  await _connectionContext.ExecuteScalarAsync<long>(sql) <= 0;
    }
    #endregion
}
