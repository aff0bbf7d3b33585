using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
/// <summary>
/// Finds detail, cost-center and project groups that apply to one document item.
/// </summary>
public interface IAccountingDocumentItemRepository
{
    /// <summary>
    /// groupCodes narrows the lookup to the listed groups; the three methods share the same
    /// signature.
    /// </summary>
    Task<IEnumerable<DetailAccountGroupDto>> GetRelevantDetailAccountGroupAsync(long code, List<long> groupCodes);
    Task<IEnumerable<DetailAccountGroupDto>> GetRelevantCostCenterAccountGroupAsync(long code, List<long> groupCodes);
    Task<IEnumerable<DetailAccountGroupDto>> GetRelevantProjectAccountGroupAsync(long code, List<long> groupCodes);

    /// <summary>
    /// Whether articles of the subsidiary account already use a detail, cost-center or project
    /// account, so its groups at that level are in use.
    /// </summary>
    Task<bool> IsRelevantDetailAccountGroupAsync(long code);
    Task<bool> IsRelevantCostCenterAccountGroupAsync(long code);
    Task<bool> IsRelevantProjectAccountGroupAsync(long code);
}
