/*
 * E-mail contract: insert an EMailCenter entry, optionally into a named database. Update one by
 * code with error text and the send date and time as strings, and page mails filtered by isSent.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface IEmailCenterRepository
  {
    Task InsertAsync(EMailCenter entity, string? database = null);
    Task UpdateAsync(long code, string? error, string sendDateLocal, string sendTime);
    Task<ResultSet<EmailDto>> GetAllAsync(bool? isSent = null, string? filter = null, string? sort = null, int pageNo = -1);
  }
}
