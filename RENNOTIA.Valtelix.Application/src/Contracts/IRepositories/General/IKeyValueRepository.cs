/*
 * Key-value contract: read one entry by value, entries by section with an optional key, or a
 * nullable value by key, and write a value by key. The single read and the write both default
 * their section-like argument to "Public".
 */
using RENNOTIA.Valtelix.Application.DTOs.Base;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface IKeyValueRepository
  {
    Task<KeyValueDto?> GetAsync(string value);
    Task<IEnumerable<KeyValueDto>> GetBySectionAsync(string section, string? key = null);
    Task<string?> GetValueAsync(string key, string description = "Public", string databaseName = "");
    Task SetKeyValueAsync(string key, string value, string section = "Public", string databaseName = "");
    Task<ServicesDefaultAccountKeyValueDto> GetProductServicesSettingAsync();
  }
}
