/*
 * Declares writes and keyed reads for attachments, and passes an isNote flag (false by default)
 * through insert, update, keyed delete and keyed read.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IAttachmentRepository
{
    Task InsertAsync(Attachment entity, bool isNote = false);
    Task UpdateAsync(Attachment entity, bool isNote = false);
    Task DeleteAsync(long code);
    /// <summary>
    /// Keyed delete accepts many keys in one call, whereas the keyed read takes one key.
    /// </summary>
    Task DeleteByKeyAsync(SystemModule subSystem, IEnumerable<string> keys, bool isNote = false);
    Task<IEnumerable<AttachmentDto>> GetByKeyAsync(SystemModule subSystem, string key, bool isNote = false);
}
