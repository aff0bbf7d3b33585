/*
 * Attachment contract in which an isNote flag, false by default, goes with writes and key-based
 * reads. Attachments are grouped by subsystem and string keys, and their raw bytes are fetched by
 * code through a separate call.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Attachment = RENNOTIA.Valtelix.Domain.Entities.General.Attachment;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface IAttachmentRepository
  {
    Task InsertAsync(Attachment entity, bool isNote = false);
    Task UpdateAsync(Attachment entity, bool isNote = false);
    Task DeleteAsync(long code);
    Task DeleteByKeyAsync(SystemModule subSystem, IEnumerable<string> keys, bool isNote = false);
    Task<IEnumerable<AttachmentDto>> GetByKeyAsync(SystemModule subSystem, string key, bool isNote = false);
    Task<byte[]> GetDataAsync(long code);
  }
}
