/*
 * Declares role deletion and listing, limit reads per user code, general and form limit checks
 * that return bool, an existence check and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Domain.Entities.General.UserAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IRoleRepository
{
    Task DeleteAsync(long code);
    Task<IEnumerable<RoleHeaderDto>> GetAllAsync(string? search);
    Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode);
    /// <summary>
    /// This overload adds an item name to the user code of the read above.
    /// </summary>
    Task<IEnumerable<RoleLimitDto>> GetLimitsAsync(int userCode, string itemName);
    Task<IEnumerable<RoleLimitDto>> GetDashboardLimitsAsync(int userCode);
    Task<IEnumerable<RoleLimitDto>> GetFormButtonLimitsAsync(int userCode);

    /// <summary>
    /// formName and typeCode are optional, so a general limit check needs only a user code and a
    /// key.
    /// </summary>
    Task<bool> CheckGeneralLimitAsync(int userCode, string key, string? formName = null, int? typeCode = null);

    Task<bool> CheckFormLimitAsync(int userCode, string formId);
    Task<bool> IsEntityExistsAsync(long code);
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
