/*
 * Declares storage for modifiers as a header with details, keyed by short codes. The header entity
 * is inserted and updated as a whole, while a single detail is deleted by its own code together
 * with its header code. Detail reads come in three forms: by header with an active-only option, by
 * header and detail code, or by a list of header codes.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store.ModifierAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IModifierRepository
{
    Task InsertAsync(ModifierHeader entity);
    Task UpdateAsync(ModifierHeader entity);
    Task DeleteAsync(short code);
    Task DeleteModifierDetailAsync(short modifierDetailCode, short modifierCode);
    Task<ResultSet<ModifierHeaderDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ModifierDto> GetAsync(short code);
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int? pageNo = null);
    Task<IEnumerable<ModifierDto>> GetByProductAsync(long productCode);
    Task<IEnumerable<ModifierDetailDto>> GetDetailsByHeaderAsync(short? modifierCode = null, bool onlyActiveDetails = false);
    Task<IEnumerable<ModifierDetailDto>> GetDetailsAsync(short? modifierCode = null, short? code = null);
    Task<IEnumerable<ModifierDetailDto>> GetDetailsByIdentityAsync(List<short>? modifierCodes = null);
    /// <summary>
    /// Takes the detail code as a long, although detail codes are short in the other members.
    /// </summary>
    Task<bool> HasLinkFactorAsync(long modifierDetailCode);
}
