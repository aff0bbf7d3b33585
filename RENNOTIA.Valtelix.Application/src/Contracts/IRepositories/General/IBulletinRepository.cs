/*
 * Declares bulletin writes, a nullable single read, a paged list and a log write.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Enums.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IBulletinRepository
{
    Task InsertAsync(Bulletin entity);

    Task UpdateAsync(Bulletin entity);

    Task DeleteAsync(long code);

    Task<BulletinDto?> GetAsync(long code);

    /// <summary>
    /// A validation state is required, and pageNo defaults to 0 here, where most paged lists in
    /// these contracts default it to -1.
    /// </summary>
    Task<ResultSet<BulletinsDto>> GetAllAsync(
        BulletinValidationState validationState,
        string? filter = null,
        string? sort = null,
        int pageNo = 0);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
