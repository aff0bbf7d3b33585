/*
 * Saves an edited modifier header and brings its stored detail rows in line with the entity's
 * details. It also reads detail rows and tells whether a detail is referenced from
 * Sl_FactorItem_ModifierDetail.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;
using Utils;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ModifierRepository : GenericRepository, IModifierRepository
{
    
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
        
        await _connectionContext.ExecuteAsync(sql, new global::Dapper.DynamicParameters(entity));
        
        //findeng detail items
        var oldItems = await GetDetailsByHeaderAsync(entity.Code);
        // Details are sorted by code. Zero or below means not stored yet and is inserted, above
        // zero is updated in place, and stored codes missing from the entity are deleted. With
        // stored 1, 2, 3 and entity codes 2 and 0, detail 2 is updated, one row is inserted, and 1
        // and 3 are deleted.
        var newItems = entity.Details.Where(x => x.Code <= 0);
        var editedItems = entity.Details.Where(x => x.Code > 0);
        // oldItems comes from the single-argument GetDetailsByHeaderAsync, which C# picks over the
        // overload with an optional flag, so inactive details are compared too.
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
            await DeleteDetailAsync(entity.Code,detail.Code);
        }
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
    /// ایا مدیفایر جزء بلاک فاکتور است
    /// </summary>
    /// <param name="modifierDetailCode"></param>
    /// <returns></returns>
    public async Task<bool> HasLinkFactorAsync(long modifierDetailCode)
    {
        // NOLOCK lets the count read without waiting for locks held by other writers.
        var sql = $@"SELECT COUNT(*) from Sl_FactorItem_ModifierDetail WITH(NOLOCK) 
WHERE ModifierDetailCode = {modifierDetailCode}";
        var result = await _connectionContext.ExecuteScalarAsync<int>(sql);
        return result > 0;
    }
}
