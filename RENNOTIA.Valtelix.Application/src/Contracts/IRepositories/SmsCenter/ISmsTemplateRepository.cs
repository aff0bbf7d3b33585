using RENNOTIA.Valtelix.Domain.Entities.SmsCenter;
using RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.SmsCenter;

/// <summary>
/// SmsTemplate repository interface
/// </summary>
public interface ISmsTemplateRepository
{
    #region Methods

    /// <summary>
    /// Templates are keyed by a long code.
    /// </summary>
    Task InsertAsync(SmsTemplate entity);
    Task UpdateAsync(SmsTemplate entity);
    Task DeleteAsync(long code);
    /// <summary>Get SmsTemplate</summary>
    /// <param name="code">code</param>
    /// <param name="database">database</param>
    Task<SmsTemplateDto> GetAsync(long code, string database = null);
    /// <summary>Get All SmsTemplate</summary>
    /// <param name="filter">filter</param>
    /// <param name="sort">sort</param>
    /// <param name="eventCode">event code</param>
    /// <param name="pageNo">page number if pageNo &lt;= -1 retrieve all data </param>
    Task<ResultSet<SmsTemplateDto>> GetAllAsync(string filter = null,
        string? sort = null, int? eventCode = null, int pageNo = -1);
    /// <summary>
    /// Item lists can be narrowed by event code, search text or a selected code.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetItemsAsync(
        int? eventCode = null,string? search = null,string? selectedCode = null);


    /// <summary>
    /// Writes a log entry with a description, an operation name and the key value of the affected
    /// record.
    /// </summary>
    Task InsertLogAsync(string description, string operationName, string keyValue);

    #endregion
}
