/*
 * Declares the data-access contract for cost and income type records. Reads, deletes and existence
 * checks take a CostIncomeCommandType along with the numeric code, so a code is always addressed
 * together with its type. Inserts and updates take the domain entity, and reads return DTOs or
 * ResultSet pages.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface ICostIncomeTypeRepository
{
    Task InsertAsync(CostIncomeType entity);
    Task UpdateAsync(CostIncomeType entity);
    Task DeleteAsync(long code, CostIncomeCommandType type);
    Task<CostIncomeTypeDto> GetAsync(long code, CostIncomeCommandType? type = null);
    Task<ResultSet<CostIncomeTypeDto>> GetAllAsync(
        CostIncomeCommandType type,
        string? filter = null,
        string? sort = null,
        int pageNo = -1);
    Task<ResultSet<CostIncomeTypeItemDto>> GetItemsAsync(
        CostIncomeCommandType type, string? search = null, string? selectedCode = null);
    Task<bool> IsEntityExistsAsync(long code, CostIncomeCommandType type);
    Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode);
    /// <summary>
    /// Takes an id and an optional code, unlike the other checks, which are keyed by code and type.
    /// </summary>
    Task<bool> IsIdExists(long id, long? code = null);
    Task<long> GetMaxIdAsync();
}
