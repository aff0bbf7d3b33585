/*
 * Declares key-value reads and writes grouped by section, plus a typed read of product services
 * defaults.
 */
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IKeyValueRepository
{
    Task<KeyValueDto?> GetAsync(string value);
    Task<IEnumerable<KeyValueDto>> GetBySectionAsync(string section, string? key = null);
    /// <summary>
    /// Both this read and SetKeyValueAsync default the grouping argument to "Public" and
    /// databaseName to an empty string; here it is named description.
    /// </summary>
    Task<string?> GetValueAsync(string key, string? description = "Public", string databaseName = "");
    Task SetKeyValueAsync(string key, string value, string? section = "Public", string databaseName = "");
    Task<ServicesDefaultAccountKeyValueDto?> GetProductServicesSettingAsync();
}
