using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ProductGroupRepository : GenericRepository, IProductGroupRepository
{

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
    #endregion
}
