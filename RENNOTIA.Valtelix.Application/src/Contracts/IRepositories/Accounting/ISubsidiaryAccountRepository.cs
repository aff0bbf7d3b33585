/*
 * Declares the data-access contract for subsidiary accounts. Writes take the SubsidiaryAccount
 * domain entity, while reads return application DTOs, with paged lists wrapped in ResultSet. Many
 * members key on a long account code, and several also take a short fiscal year. The rest are
 * counts, code lookups, link and duplicate checks, and two turnover reports that share one long
 * list of optional filters. The contract itself fixes no order of calls.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.SubsidiaryAccountAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

#pragma warning disable CS1591
public interface ISubsidiaryAccountRepository
{
    /// <summary>
    /// Insert and update take the whole domain entity, while delete needs only the account code.
    /// </summary>
    Task InsertAsync(SubsidiaryAccount entity);
    Task UpdateAsync(SubsidiaryAccount entity);
    Task DeleteAsync(long code);
    Task<SubsidiaryAccountDto> GetAsync(long code);
    /// <summary>
    /// pageNo defaults to -1 here and in GetAllByDetailAccountGroupAsync, but to 0 in
    /// GetItemsAsync, GetTurnoverAsync and GetAllRelevantToDetailAccountGroupAsync, so a caller
    /// that omits it passes different values to each.
    /// </summary>
    Task<ResultSet<SubsidiaryAccountLiteDto>> GetAllAsync(long? ledgerAccountCode, bool? isActive, string filter = null,
        string sort = null, int pageNo = -1);

    Task<ResultSet<SubsidiaryAccountLiteDto>> GetAllByDetailAccountGroupAsync(long? detailAccountGroupCode,
        string filter = null, string sort = null, int pageNo = -1);

    /// <summary>
    /// isActive is a plain bool defaulting to true, so unlike GetAllAsync a caller cannot pass null
    /// for it.
    /// </summary>
    Task<ResultSet<SubsidiaryAccountItemDto>> GetItemsAsync(long? ledgerCode = null,
        long? linkedDetailAccountGroupCode = null,
        long? detailAccountCode = null, bool isActive = true, string filter = null, string sort = null, int page = 0);

    /// <summary>
    /// Takes only strings, and the selected code is passed as text rather than as a long.
    /// </summary>
    Task<ResultSet<SubsidiaryAccountItemDto>> GetCashItemsAsync(string search = null, string selectedCode = null);

    Task<ResultSet<CorrespondentSubsidiaryAccountItemDto>> GetCorrespondentItemsAsync(long? subsidiaryAccountCode = null,
        long? detailAccountCode = null,
        string search = null, string selectedCode = null, int pageNo = 0);

    /// <summary>
    /// Both take one subsidiary code; the first returns detail account DTOs, the second only the
    /// linked group codes.
    /// </summary>
    Task<IEnumerable<DetailAccountLiteDto>> GetAllLinkedDetailAccount(long code);
    Task<IEnumerable<long>> GetAllLinkedDetailAccountGroupCodeAsync(long code);

    /// <summary>
    /// Takes a set of codes and one fiscal year but returns a single DTO, not one per code.
    /// </summary>
    Task<SubsidiaryAccountLastTransactionDto> GetLastTransactionAsync(IEnumerable<long> codes, short fiscalYear);
    /// <summary>
    /// Keyed by a document number and date within a fiscal year rather than by account code.
    /// </summary>
    Task<IEnumerable<SubsiadiaryAccountBalanceDto>> GetSubsidiaryAccountBalanceAsync(long documentNumber,
        DateTime documentDate, short fiscalYear);

    Task<decimal> GetBalanceAsync(IEnumerable<long> codes, short fiscalYea);
    Task<long> GetCountAsync();
    Task<long> GetMaxCodeAsync(long ledgerAccountCode);

    /// <summary>
    /// code defaults to null, so a caller may pass only the group code.
    /// </summary>
    Task<bool> HasLinkDetailAccountGroupAsync(long detailAccountGroupCode, long? code = null);
    Task<bool> HasLinkLedgerAccountAsync(long ledgerAccountCode);
    Task<bool> IsEntityExistsAsync(long code);
    /// <summary>
    /// code is nullable but has no default, so every caller must pass it, even as null.
    /// </summary>
    Task<bool> IsDuplicatedAsync(string name, long? code);
    /// <summary>
    /// These three each take two account codes and return one bool; they differ only in the level
    /// named: detail, cost center or project.
    /// </summary>
    Task<bool> IsEqualLinkDetailLevelAsync(long code1, long code2);
    Task<bool> IsEqualLinkCostCenterLevelAsync(long code1, long code2);
    Task<bool> IsEqualLinkProjectLevelAsync(long code1, long code2);

    /// <summary>
    /// Five account-level codes, the date, document number and fiscal year ranges, and the
    /// finalized flag are all nullable; type, state and issuer system filters are sequences;
    /// hasTurnover and hasBalance must always be given.
    /// </summary>
    Task<ResultSet<SubsidiaryAccountTurnoverDto>> GetTurnoverAsync(
        long? groupAccountCode, long? ledgerAccountCode, long? detailAccountCode, long? costCenterAccountCode,
        long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states,
        IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance, string filter = null, string sort = null, int pageNo = 0,
        string? selectionCriteria = null);

    /// <summary>
    /// Takes the filters of GetTurnoverAsync without sort and paging, plus a leading actionFooter,
    /// and returns one DTO.
    /// </summary>
    Task<AccountTurnoverActionDto> GetTurnoverActionAsync(string actionFooter, long? groupAccountCode,
        long? ledgerAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states,
        IEnumerable<SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance, string filter = null, string? selectionCriteria = null);

    Task InsertLogAsync(string description, string operationName, string keyValue);

    /// <summary>
    /// The next free subsidiary code under the ledger account.
    /// </summary>
    Task<long> GetCodeAsync(long ledgerCode);
    /// <summary>
    /// Whether any subsidiary account is defined under the ledger account.
    /// </summary>
    Task<bool> IsRelevantLedgerAccountAsync(long ledgerAccountCode);
    /// <summary>
    /// The detail account groups of one level among the given codes.
    /// </summary>
    Task<IEnumerable<DetailAccountGroupDto>> GetDetailAccountGroupsAsync(DetailAccountLevel level, IEnumerable<long>? codes);
    /// <summary>
    /// The detail account groups of one level, filtered, sorted and paged.
    /// </summary>
    Task<IEnumerable<DetailAccountGroupDto>> GetDetailAccountGroupsAsync(DetailAccountLevel level, string? filter = null,
        string? sort = null, int pageNo = 0);
    /// <summary>
    /// The turnover action footer under the turnover filters, without the state and issuer system
    /// filters.
    /// </summary>
    Task<AccountTurnoverActionDto> GetActionOfTurnoverAsync(string actionFooter, long? groupAccountCode,
        long? ledgerAccountCode, long? detailAccountCode,
        long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate,
        long? fromNumber, long? toNumber, bool? isFinalized, short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType> types,
        bool hasTurnover, bool hasBalance, string? filter = null);
    /// <summary>
    /// Returns a plain sequence rather than a ResultSet.
    /// </summary>
    Task<IEnumerable<SubsidiaryAccountLiteDto>> GetAllRelevantToDetailAccountGroupAsync(long? detailAccountGroupCode,
        string? filter = null, string? sort = null, int pageNo = 0);
}
