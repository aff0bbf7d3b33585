using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class ModifierRepository : GenericRepository, IModifierRepository
{
    public ModifierRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    /// <summary>
    /// ایجاد لیست مدیفایرها
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task InsertAsync(ModifierHeader entity)
    {
        var sql=$@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_ModifierHeader ) " : "")}
INSERT INTO Sl_ModifierHeader (
   Code,
   Name,
   IsAutoOpening,
   IsMultipleSelectable,
   MinSelectCount,
   MaxSelectCount,
   Summary)
VALUES(
   @Code,
   @Name,
   @IsAutoOpening,
   @IsMultipleSelectable,
   @MinSelectCount,
   @MaxSelectCount,
   @Summary)";
        
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity).Output(entity,x=>x.Code));
        foreach(var detail in entity.Details)
        {
            await InsertDetailAsync(detail,entity.Code);
        }
    }
    
    /// <summary>
    /// ویرایش مدیفایر
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    public async Task UpdateAsync(ModifierHeader entity)
    {
        var sql = $@"UPDATE Sl_ModifierHeader 
SET
   Name = @Name,
   IsAutoOpening = @IsAutoOpening,
   IsMultipleSelectable = @IsMultipleSelectable,
   Summary = @Summary,
   MinSelectCount = @MinSelectCount,
   MaxSelectCount = @MaxSelectCount
WHERE Code = @Code";
        
        await _connectionContext.ExecuteAsync(sql, new Dapper.DynamicParameters(entity));
        
        //findeng detail items
        var oldItems = await GetDetailsByHeaderAsync(entity.Code);
        var newItems = entity.Details.Where(x => x.Code <= 0);
        var editedItems = entity.Details.Where(x => x.Code > 0);
        var deletedItems = oldItems.Where(x => entity.Details.Any(c => c.Code == x.Code).Not());
        foreach (var detail in newItems)
        {
            await InsertDetailAsync(detail,entity.Code);
        }
        foreach (var detail in editedItems)
        {
            await UpdateDetailAsync(detail,entity.Code);
        }
        foreach (var detail in deletedItems)
        {
            await DeleteDetailAsync(entity.Code,(short?)detail.Code);
        }
    }

    /// <summary>
    /// حذف مدیفایر
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task DeleteAsync(short code)
    {
        await DeleteDetailAsync(code);
        var sql = $@"DELETE Sl_ModifierHeader WHERE Code = {code}";
        await _connectionContext.ExecuteAsync(sql);
    }
    
    /// <summary>
    /// حذف آیتم مدیفایر
    /// </summary>
    /// <param name="modifierDetailCode"></param>
    /// <param name="modifierCode"></param>
    /// <returns></returns>
    public async Task DeleteModifierDetailAsync(short modifierDetailCode, short modifierCode)
    {
        var sql = $@"DELETE Sl_ModifierDetail 
WHERE 
   ModifierCode = {modifierCode}
   AND Code = {modifierDetailCode}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// واکشی یک مدیفایر
    /// </summary>
    /// <param name="code"></param>
    /// <returns></returns>
    public async Task<ModifierDto> GetAsync(short code)
    {
        var sql=$"SELECT * FROM Sl_ModifierHeader WHERE Code = {code}";
        var result = await _connectionContext.QueryFirstOrDefaultAsync<ModifierDto>(sql);
        if (result == null)
            return null;
        result.Details = await GetDetailsByHeaderAsync(code);
        return result;
    }
    
    /// <summary>
    /// واکشی آیتم های مدیفایر
    /// </summary>
    /// <returns></returns>
    public async Task<ResultSet<ModifierHeaderDto>> GetAllAsync(string filter=null,string sort=null,int pageNo=-1)
    {
        var sql = "SELECT * FROM Sl_ModifierHeader";
        return await GetAllAsync<ModifierHeaderDto>(sql,filter,pageNo,sort);
    }
    /// <summary>
    /// واکشی آیتم های مدیفایر
    /// </summary>
    /// <returns></returns>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null, int? pageNo = default)
    {
        var sortBy = GetSortCombo(selectedCode,"Name");
        var filterParam = GetFilterCombo(search,"Code","Name");
        var sql = "SELECT Code,Name FROM Sl_ModifierHeader";
        return await GetAllAsync<CodeNameModel>(sql,filterParam,pageNo??1,sortBy);
    }

    /// <summary>
    /// واکشی آیتم های مدیفایر بر اساس محصول
    /// </summary>
    /// <param name="productCode"></param>
    /// <returns></returns>
    public async Task<IEnumerable<ModifierDto>> GetByProductAsync(long productCode)
    {
        var sql=$@"SELECT 
   T2.*
FROM Sl_Product_Modifier T1
INNER JOIN Sl_ModifierHeader T2 ON T1.ModifierCode = T2.Code
WHERE T1.ProductCode = {productCode}";
        var result=await _connectionContext.QueryAsync<ModifierDto>(sql);
        foreach(var item in result)
        {
            item.Details = await GetDetailsByHeaderAsync(item.Code);
        }
        return result;
    }
    
    /// <summary>
    /// واکشی آیتم های مدیفایر
    /// </summary>
    /// <returns></returns>
    public async Task<IEnumerable<ModifierDetailDto>> GetDetailsByHeaderAsync(short? modifierHeaderCode=null)
    {
        var sql=$@"SELECT * FROM Sl_ModifierDetail 
WHERE 1=1
{(modifierHeaderCode.HasValue ? $"AND ModifierCode = {modifierHeaderCode}" : "")}";
        return await _connectionContext.QueryAsync<ModifierDetailDto>(sql);
    }
    

    /// <summary>
    /// واکشی آیتم های مدیفایر
    /// </summary>
    /// <returns></returns>
    public async Task<IEnumerable<ModifierDetailDto>> GetDetailsByIdentityAsync(List<short> modifierCodes=null)
    {
        var sql=$@"SELECT de.[Code]
,de.[Name]
,de.[Price]
,de.[IsDefault]
,de.[Summary]
,de.[ModifierCode],
he.Name as HeaderName FROM Sl_ModifierDetail AS de INNER JOIN Sl_ModifierHeader as he ON he.Code=de.ModifierCode
WHERE 1=1
{(modifierCodes != null ? @"AND de.Code in ("+string.Join(',',modifierCodes)+")" : "")}";
        return await _connectionContext.QueryAsync<ModifierDetailDto>(sql);
    }
    
    /// <summary>
    /// واکشی آیتم های مدیفایر
    /// </summary>
    /// <returns></returns>
    public async Task<IEnumerable<ModifierDetailDto>> GetDetailsAsync(short? modifierCode=null,short? code=null)
    {
        var sql=$@"SELECT * FROM Sl_ModifierDetail 
WHERE 1=1
{(modifierCode.HasValue ? $"AND ModifierCode = {modifierCode}" : "")}
{(code.HasValue ? $"AND Code = {code}" : "")}";
        return await _connectionContext.QueryAsync<ModifierDetailDto>(sql);
    }
    
    /// <summary>
    /// ایجاد آیتم مدیفایر
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    private async Task InsertDetailAsync(ModifierDetail entity, short modifierCode)
    {
        var sql=$@"{(entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_ModifierDetail ) " : "")}
INSERT INTO Sl_ModifierDetail(
   Code,
   Name,
   Price,
   IsDefault,
   Summary,
   ModifierCode)
VALUES(
   @Code,
   @Name,
   @Price,
   @IsDefault,
   @Summary,
   {modifierCode}
)";
        await _connectionContext.ExecuteAsync(sql, 
            new Dapper.DynamicParameters(entity).Output(entity,x=>x.Code));
    }
    
    /// <summary>
    /// ویرایش آیتم های مدیفایر
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    private async Task UpdateDetailAsync(ModifierDetail entity, short modifierCode)
    {
        var sql = $@"UPDATE Sl_ModifierDetail 
SET
   Name = @Name,
   Price = @Price,
   IsDefault = @IsDefault,
   Summary = @Summary
WHERE Code = @Code AND ModifierCode = {modifierCode}";
        await _connectionContext.ExecuteAsync(sql,new Dapper.DynamicParameters(entity));
    }

    private async Task DeleteDetailAsync(short modifierCode, short? detailCode = null)
    {
        var sql = $@"DELETE Sl_ModifierDetail 
WHERE 
   ModifierCode = {modifierCode}
   {(detailCode.HasValue ? $"AND Code = {detailCode} " :"")}";
        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// ایا مدیفایر جزء بلاک فاکتور است
    /// </summary>
    /// <param name="modifierDetailCode"></param>
    /// <returns></returns>
    public async Task<bool> HasLinkFactorAsync(long modifierDetailCode)
    {
        var sql = $@"SELECT COUNT(*) from Sl_FactorItem_ModifierDetail WITH(NOLOCK) 
WHERE ModifierDetailCode = {modifierDetailCode}";
        var result = await _connectionContext.ExecuteScalarAsync<int>(sql);
        return result > 0;
    }
}
