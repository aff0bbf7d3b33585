/*
 * Declares an email insert that can name a database, an update recording error text and send date
 * and time as strings, and a paged list filtered by sent state.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IEmailCenterRepository
{
    Task InsertAsync(EMailCenter entity, string? database = null);
    Task UpdateAsync(long code, string error, string sendDateLocal, string sendTime);
    Task<ResultSet<EmailDto>> GetAllAsync(bool? isSent = null, string? filter = null, string? sort = null, int pageNo = -1);
}
