/*
 * Declares code-keyed writes and reads for standard descriptions, a list with a subsidiary account
 * code, and a log write.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface IStandardDescriptionRepository
{
    #region Commands

    Task InsertAsync(StandardDescription entity);
    Task UpdateAsync(StandardDescription entity);
    Task DeleteAsync(long code);

    #endregion

    #region Queries

    Task<StandardDescriptionDto> GetAsync(long code);
    /// <summary>
    /// subsidiaryAccountCode is nullable but has no default, so every call must pass it, even when
    /// passing null.
    /// </summary>
    Task<ResultSet<StandardDescriptionDto>> GetAllAsync(long? subsidiaryAccountCode, string? filter = null, string? sort = null, int pageNo = -1);

    #endregion

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
