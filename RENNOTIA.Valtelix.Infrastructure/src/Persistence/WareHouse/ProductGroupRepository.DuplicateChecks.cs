/*
 * Checks whether a product group name or id is already taken within one parent group; both methods
 * return true when the value is free.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ProductGroupRepository : GenericRepository, IProductGroupRepository
{

    #region Fields
    #endregion

    #region Get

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
        // Only the stored name is trimmed before comparing. A null parent needs IS NULL because =
        // NULL never matches, so root groups are compared only with other roots. When code is
        // given, it excludes the group being edited.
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
        // True only when no other group matches.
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
        // An empty id is never treated as a duplicate, so any number of groups may leave it blank.
        if (id.IsEmpty())
            return true;
        // Ids need to be unique only among siblings; the same id under different parents passes.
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
