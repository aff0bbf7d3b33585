/*
 * Declares asynchronous persistence for SMS templates keyed by a numeric code, with single-item
 * and paged list reads returned as DTOs or code-name pairs.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.SmsTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ISmsTemplateRepository
{
    Task InsertAsync(SmsTemplate entity);
    Task UpdateAsync(SmsTemplate entity);
    Task DeleteAsync(long code);
    Task<SmsTemplateDto> GetAsync(long code, string database = null);
    Task<ResultSet<SmsTemplateDto>> GetAllAsync(string filter = null, string sort = null, int pageNo = -1);
    /// <summary>
    /// selectedCode is passed as a string, unlike the long codes used elsewhere in this contract.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null, string selectedCode = null);
}
