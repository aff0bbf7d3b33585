/*
 * Stores modifier headers in Sl_ModifierHeader and their details in Sl_ModifierDetail, and reads
 * them singly, in pages, as combo items or by product. Writes keep parent-before-child order:
 * InsertAsync writes the header before its details so they can carry its code, and DeleteAsync
 * removes the details before the header. New codes in both tables are one above the table's
 * current maximum, computed in the same batch as the insert. Dapper output parameters copy those
 * codes back into the entity.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed partial class ModifierRepository : GenericRepository, IModifierRepository
{
    public ModifierRepository(IConnectionContext connectionContext) : base(connectionContext)
    {

    }


    public async Task InsertAsync(ModifierHeader entity)
    {
        // A code of zero or below makes the batch pick MAX+1, e.g. 8 when the highest stored code
        // is 7. A positive code is inserted as given.
        var strCode1 = entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_ModifierHeader ) " : "";
        var sql = @$"{strCode1}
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

        // Output marks @Code as input-output and copies its final value into entity.Code, which
        // the detail loop below needs.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity,x => x.Code));

        foreach (var item in entity.Details)
        {
            await InsertDetailAsync(item, entity.Code);
        }
    }

    public async Task DeleteAsync(short code)
    {
        await DeleteDetailAsync(code);

        var sql = @$"DELETE Sl_ModifierHeader WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);

    }

    /// <summary>
    /// Removes the detail only when it belongs to the given header; a mismatched pair deletes
    /// nothing.
    /// </summary>
    public async Task DeleteModifierDetailAsync(short modifierDetailCode,short modifierCode)
    {
        var sql = @$"DELETE Sl_ModifierDetail 
WHERE 
   ModifierCode = {modifierCode}
   AND Code = {modifierDetailCode}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task<Application.DTOs.WareHouse.Modifier.ModifierDto> GetAsync(short code)
    {
        var sql = @$"SELECT * FROM Sl_ModifierHeader WHERE Code = {code}";

        var result = await _connectionContext.QueryFirstOrDefaultAsync<Application.DTOs.WareHouse.Modifier.ModifierDto>(sql);

        // A missing header returns null and skips the details query. The one-argument call binds
        // to the single-parameter overload, so inactive details are included.
        if (result != null)
            result.Details = await GetDetailsByHeaderAsync(code);

        return result;
    }

    public async Task<ResultSet<Application.DTOs.WareHouse.Modifier.ModifierHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1)
    {
        var sql = "SELECT * FROM Sl_ModifierHeader";

        return await GetAllAsync<Application.DTOs.WareHouse.Modifier.ModifierHeaderDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// A null pageNo means page 1. The sort and filter are built from the selected code and the
    /// search text over Code and Name.
    /// </summary>
    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int? pageNo = null)
    {
        var sort = GetSortCombo(selectedCode, "Name");

        var filter = GetFilterCombo(search, "Code", "Name");

        var sql = @"SELECT Code,Name FROM Sl_ModifierHeader";

        return await GetAllAsync<CodeNameModel>(sql, filter, pageNo.GetValueOrDefault(1), sort);
    }

    public async Task<IEnumerable<Application.DTOs.WareHouse.Modifier.ModifierDto>> GetByProductAsync(long productCode)
    {
        var sql = @$"SELECT 
   T2.*
FROM Sl_Product_Modifier T1
INNER JOIN Sl_ModifierHeader T2 ON T1.ModifierCode = T2.Code
WHERE T1.ProductCode = {productCode}";

        var result = await _connectionContext.QueryAsync<Application.DTOs.WareHouse.Modifier.ModifierDto>(sql);

        // Passes true for onlyActiveDetails, so only active details are attached, and runs one
        // details query per modifier.
        foreach (var item in result) { item.Details = await GetDetailsByHeaderAsync(item.Code,true); }

        return result;
    }

    public async Task<IEnumerable<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>> GetDetailsByHeaderAsync(short? modifierHeaderCode = null, bool onlyActiveDetails = false)
    {
        var sql = @$"SELECT * FROM Sl_ModifierDetail 
WHERE 1=1
{(modifierHeaderCode.HasValue ? $"AND ModifierCode = {modifierHeaderCode}" : "")}
{(onlyActiveDetails ? "AND IsActive = 1" : "")}";

        return await _connectionContext.QueryAsync<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>(sql);
    }

    /// <summary>
    /// The list is matched against detail codes (de.Code), not header codes. A null list returns
    /// every detail with its header name.
    /// </summary>
    public async Task<IEnumerable<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>> GetDetailsByIdentityAsync(List<short>? modifierCodes = null)
    {
        var sql = @$"SELECT de.[Code]
,de.[Name]
,de.[Price]
,de.[IsDefault]
,de.[Summary]
,de.[ModifierCode]
,de.IsActive
,he.Name as HeaderName FROM Sl_ModifierDetail AS de INNER JOIN Sl_ModifierHeader as he ON he.Code=de.ModifierCode
WHERE 1=1
{(modifierCodes != null ? "AND de.Code in (" + string.Join(',', modifierCodes) + ")" : "")}";

        return await _connectionContext.QueryAsync<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>(sql);
    }


    /// <summary>
    /// Either argument may be null to drop its condition; when both are null, every detail row is
    /// returned.
    /// </summary>
    public async Task<IEnumerable<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>> GetDetailsAsync(short? modifierCode = null, short? code = null)
    {
        var sql = @$"SELECT * FROM Sl_ModifierDetail 
WHERE 1=1
{(modifierCode.HasValue ? $"AND ModifierCode = {modifierCode}" : "")}
{(code.HasValue ? $"AND Code = {code}" : "")}";

        return await _connectionContext.QueryAsync<Application.DTOs.WareHouse.Modifier.ModifierDetailDto>(sql);
    }
    private async Task InsertDetailAsync(ModifierDetail entity,short modifierCode)
    {
        // Uses the same MAX+1 rule as the header but over all details of every modifier, so detail
        // codes are unique across the table, not per header.
        var strCode1 = entity.Code <= 0 ? " SET @Code = (SELECT ISNULL(MAX(code),0)+1 FROM Sl_ModifierDetail ) " : "";
        var sql = @$"{strCode1}
INSERT INTO Sl_ModifierDetail(
   Code,
   Name,
   Price,
   IsDefault,
   Summary,
   ModifierCode,
   IsActive)
VALUES(
   @Code,
   @Name,
   @Price,
   @IsDefault,
   @Summary,
   {modifierCode},
   @IsActive
)";
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));
    }

    /// <summary>
    /// The update is limited to the given header, so a detail code that belongs to another modifier
    /// is left unchanged.
    /// </summary>
    private async Task UpdateDetailAsync(ModifierDetail entity,short modifierCode)
    {
        var sql = @$"UPDATE Sl_ModifierDetail 
SET
   Name = @Name,
   Price = @Price,
   IsDefault = @IsDefault,
   Summary = @Summary,
   IsActive = @IsActive
WHERE Code = @Code AND ModifierCode = {modifierCode}";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// Without detailCode, every detail of the header is removed; DeleteAsync relies on this before
    /// it deletes the header.
    /// </summary>
    private async Task DeleteDetailAsync(short modifierCode,short? detailCode = null)
    {
        var sql = @$"DELETE Sl_ModifierDetail 
WHERE 
   ModifierCode = {modifierCode}
   {(detailCode.HasValue ? $"AND Code = {detailCode} " : "")}";

        await _connectionContext.ExecuteAsync(sql);
    }
   }
