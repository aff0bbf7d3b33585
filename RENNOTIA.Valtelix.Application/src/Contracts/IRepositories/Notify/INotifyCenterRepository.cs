/*
 * Declares a single read that returns notice-center entries, filtered by optional codes, a lock
 * serial and an expiry date string.
 */
using RENNOTIA.Valtelix.Domain.Dtos.Notify;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Notify;

public interface INotifyCenterRepository
{
    Task<IEnumerable<NoticeCenterDto>> GetAsync(long? code, long? codeNotice, string lockSerial = null, string ExpireDate = null);
}
