/*
 * Declares the storage contract for group accounts. It has writes and reads keyed by code, a paged
 * list, existence and duplicate-name checks, a paged turnover query with a matching footer query,
 * and a log write.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface IGroupAccountRepository
{
    #region Commands

    Task InsertAsync(GroupAccount entity);
    Task UpdateAsync(GroupAccount entity);
    Task DeleteAsync(long code);

    #endregion

    #region Queries

    Task<GroupAccountDto> GetAsync(long code);
    /// <summary>
    /// pageNo defaults to -1 here, unlike GetTurnoverAsync below, whose default is 0.
    /// </summary>
    Task<ResultSet<GroupAccountDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<long> GetCountAsync();
    /// <summary>
    /// Takes no parent code, whereas the ledger and detail account maxima take a group code.
    /// </summary>
    Task<long> GetMaxCodeAsync();
    Task<bool> IsEntityExistsAsync(long code);
    Task<bool> IsDuplicatedAsync(string name, long? code);

    /// <summary>
    /// Filters by ledger, subsidiary, detail, cost center and project codes but not by a group
    /// code. selectionCriteria is the last parameter, after pageNo.
    /// </summary>
    Task<ResultSet<GroupAccountTurnoverDto>> GetTurnoverAsync
        (long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null, string? sort = null, int pageNo = 0, string? selectionCriteria = null);

    /// <summary>
    /// Same filters after actionFooter, without sort and pageNo.
    /// </summary>
    Task<Application.DTOs.Accounting.Account.AccountTurnoverActionDto> GetTurnoverActionAsync
    (
        string actionFooter,
        long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null, string? selectionCriteria = null);

    #endregion

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
