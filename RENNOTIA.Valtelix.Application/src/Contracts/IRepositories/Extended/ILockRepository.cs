using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Domain.Entities.Extended.LockAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Extended
{
  public interface ILockRepository
  {
    Task InsertAsync(Sh1 entity);
    Task UpdateAsync(Sh1 entity);
    /// <summary>
    /// Headers are keyed by a string id, while technical codes and details are keyed by lock
    /// serial.
    /// </summary>
    Task<Sh1Dto> GetHeaderAsync(string id);
    Task<IEnumerable<TechnicalCodeDto>> GetTechnicalCodesAsync(string lockSerial);
    Task<IEnumerable<LockDetailDto>> GetDetailsAsync(string lockSerial);
    /// <summary>
    /// systemType defaults to "ValtelixLite" when it is omitted, so pass it for any other system
    /// type.
    /// </summary>
    Task<IEnumerable<LockMenuIdDto>> GetMenuIdByTechnicalCodeAsync(IEnumerable<int> technicalCodes, string systemType = "ValtelixLite");
    Task<bool> IsEntityExistsAsync(string id);
  }
}
