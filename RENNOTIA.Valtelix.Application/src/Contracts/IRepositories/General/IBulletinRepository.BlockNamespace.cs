/*
 * Bulletin contract: create, read, update and delete by long code, a paged list that requires a
 * validation state, and a log write. Here pageNo defaults to 0, where the other paged lists in
 * this folder default to -1.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface IBulletinRepository
  {
    Task InsertAsync(Bulletin entity);
    Task UpdateAsync(Bulletin entity);
    Task DeleteAsync(long code);
    Task<BulletinDto?> GetAsync(long code);
    Task<ResultSet<BulletinsDto>> GetAllAsync(BulletinValidationState validationState, string? filter = null, string? sort = null, int pageNo = 0);
    Task InsertLogAsync(string description, string operationName, string keyValue);
  }
}
