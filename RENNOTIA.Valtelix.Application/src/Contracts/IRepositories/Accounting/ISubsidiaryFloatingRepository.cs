/*
 * Declares the asynchronous data-access contract for linking a subsidiary account to floating
 * detail codes. Lookups return detail account groups or the codes already attached, and writes add
 * one link entity or remove links.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface ISubsidiaryFloatingRepository
{
    Task<IEnumerable<DetailAccountGroupDto>> GetAllDetailAccountGroupRelevantToSubsidiaryAccountAsync(long? subsidiaryCode);
    Task<IEnumerable<DetailAccountGroupDto>> GetDetailFloatingGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode);
    Task<IEnumerable<DetailAccountGroupDto>> GetCostCenterGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode);
    Task<IEnumerable<DetailAccountGroupDto>> GetProjectGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode);
    Task<IEnumerable<long>> GetFloatingCodesAsync(long subsidiaryCode);
    Task<bool> IsExistsAsync(long floatingCode);
    Task CreateAsync(TblMoainShenavar entity);
    Task DeleteAsync(long subsidiaryCode);
    /// <summary>
    /// This overload removes only the listed floating codes for the subsidiary, unlike the overload
    /// above that takes just the subsidiary code.
    /// </summary>
    Task DeleteAsync(long subsidiaryCode, List<long> floatingCodes);
}
