/*
 * Declares the storage contract for ledger accounts. It has code-keyed writes and reads, a list
 * with an optional group code, code-and-name items, per-group code maxima, and link and duplicate
 * checks. It also has a paged turnover query with two footer overloads, and a log write.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface ILedgerAccountRepository
{
    #region Commands

    Task InsertAsync(LedgerAccount entity);
    Task UpdateAsync(LedgerAccount entity);
    Task DeleteAsync(long code);

    #endregion

    #region Queries

    Task<LedgerAccountDto> GetAsync(long code);
    /// <summary>
    /// groupCode is optional, and pageNo defaults to -1 as in the group account list.
    /// </summary>
    Task<ResultSet<LedgerAccountDto>> GetAllAsync(long? groupCode = null, string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// Returns CodeNameModel items rather than ledger DTOs, and its page parameter is named page,
    /// not pageNo.
    /// </summary>
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null, int page = 0);
    Task<long> GetCountAsync();
    /// <summary>
    /// Takes the parent group account code, so the maximum is reported within one group.
    /// </summary>
    Task<long> GetMaxCodeAsync(long groupAccountCode);
    Task<bool> HasLinkGroupAccountAsync(long groupCode);
    Task<bool> IsEntityExistsAsync(long code);
    Task<bool> IsDuplicatedAsync(string name, long? code);

    #endregion

    /// <summary>
    /// Filters by every level except ledger itself, whose codes come only as the selection; the
    /// type, state and issuer collections are required.
    /// </summary>
    Task<ResultSet<LedgerAccountTurnoverDto>> GetTurnoverAsync
        (long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null, string? sort = null, int pageNo = 0, string? selectionCriteria = null);

    /// <summary>
    /// This overload takes the state and issuer system collections and selectionCriteria. The
    /// overload below drops them and makes types nullable, so a call's argument list decides which
    /// one is bound.
    /// </summary>
    Task<Application.DTOs.Accounting.Account.AccountTurnoverActionDto> GetTurnoverActionAsync
        (string actionFooter, long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null, string? selectionCriteria = null);
    /// <summary>
    /// The same footer without the state and issuer system filters.
    /// </summary>
    Task<Application.DTOs.Accounting.Account.AccountTurnoverActionDto> GetTurnoverActionAsync
        (string actionFooter, long? groupAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType>? types,
        bool hasTurnover, bool hasBalance,
        string? filter = null);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
