/*
 * Declares storage for the CodeingSetting record, whose read takes only an optional database name
 * and whose existence check takes no key.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CodeingSetting;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface ICodeingSettingRepository
{
    Task InsertAsync(CodeingSetting entity);
    Task UpdateAsync(CodeingSetting entity);
    Task<CodeingSettingDto> GetAsync(string? databaseName = null);

    Task<bool> IsEntityExistsAsync();

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
