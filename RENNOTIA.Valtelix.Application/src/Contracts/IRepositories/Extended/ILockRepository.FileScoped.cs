using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended;

/// <summary>
/// Repository contract for the Sh1 lock header, its details and the technical codes that map to
/// menu ids.
/// </summary>
public interface ILockRepository
{
    Task InsertAsync(Sh1 entity);
    Task UpdateAsync(Sh1 entity);
    Task<Sh1Dto> GetHeaderAsync(string id);
    Task<IEnumerable<TechnicalCodeDto>> GetTechnicalCodesAsync(string lockSerial);
    Task<IEnumerable<LockDetailDto>> GetDetailsAsync(string lockSerial);
    /// <summary>
    /// systemType defaults to "ValtelixLite", so callers for any other system must pass it
    /// explicitly.
    /// </summary>
    Task<IEnumerable<LockMenuIdDto>> GetMenuIdByTechnicalCodeAsync(IEnumerable<int> technicalCodes, string systemType = "ValtelixLite");
    Task<bool> IsEntityExistsAsync(string id);
}
