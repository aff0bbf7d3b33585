/*
 * Declares the storage contract for detail accounts. Writes take the domain DetailAccount entity,
 * and reads return DTOs or ResultSet pages, so callers switch between the two models at this
 * boundary. Reads are keyed either by id or by code. Beside them are paged item lookups at a
 * chosen level, uniqueness and link checks, a paged turnover query with a matching footer query,
 * and a log write.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface IDetailAccountRepository
{
    #region Commands

    Task InsertAsync(DetailAccount entity);
    Task UpdateAsync(DetailAccount entity);
    /// <summary>
    /// Deletion is keyed by code, not by id. GetCodeByIdAsync returns the code when only the id is
    /// known.
    /// </summary>
    Task DeleteAsync(long code);

    #endregion

    #region Queries

    Task<DetailAccountDto> GetByIdAsync(long id);
    Task<DetailAccountDto> GetByCodeAsync(long code);
    Task<ResultSet<DetailAccountDto>> GetAllAsync(long? groupCode = null);
    /// <summary>
    /// Selected code and selected id arrive as strings, unlike the long keys used by the other
    /// members, and pageNo defaults to 0.
    /// </summary>
    Task<ResultSet<DetailAccountItemDto>> GetItemsAsync(long? groupCode, bool? isFree, bool? isFreeCorrespondent, string? search = null, string? selectedCode = null, string? selectedId = null, string? sort = null, int pageNo = 0);
    Task<ResultSet<DetailAccountItemDto>> GetItemsByLevelAsync(DetailAccountLevel level, long? subsidiaryAccountCode, long? groupCode, string? search = null, string? selectedCode = null, string? sort = null, int pageNo = 0);
    Task<ResultSet<DetailAccountItemDto>> GetItemsLevel1Async(long? subsidiaryAccountCode, string? search = null, string? selectedCode = null, string? sort = null, int pageNo = 0);
    Task<long> GetCountAsync();
    /// <summary>
    /// Both this maximum and GetMaxIdAsync take a group code, so each reports a value within one
    /// group rather than across all detail accounts.
    /// </summary>
    Task<long> GetMaxCodeAsync(long groupCode);
    Task<long> GetMaxIdAsync(long groupCode);
    Task<long> GetCodeByIdAsync(long id);
    Task<string> GetNameAsync(long code);
    Task<bool> HasLinkCurrencyTypeAsync(long currencyTypeCode);
    Task<bool> HasLinkDetailAccountGroupAsync(long detailAccountGroupCode);
    Task<bool> IsEntityExistsAsync(long code);
    Task<bool> IsDuplicatedAsync(string name, long? code);

    #endregion
    Task<IEnumerable<DetailAccountCreditDto>> GetDetailAccountMaxCredit(long documentNumber, DateTime documentDate, short fiscalYear);
    /// <summary>
    /// The type, state and issuer system collections are non-nullable and have no default, so every
    /// call must supply them.
    /// </summary>
    Task<ResultSet<DetailAccountTurnoverDto>> GetTurnoverAsync
        (DetailAccountLevel level, long? groupAccountCode, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
        DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
        short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
        bool hasTurnover, bool hasBalance,
        string? filter = null, string? sort = null, int pageNo = 0);

    /// <summary>
    /// Takes the same filters as GetTurnoverAsync, placed after actionFooter, but has no sort or
    /// pageNo, and returns one AccountTurnoverActionDto instead of a page.
    /// </summary>
    Task<Application.DTOs.Accounting.Account.AccountTurnoverActionDto> GetTurnoverActionAsync
    (string actionFooter, DetailAccountLevel level, long? groupAccountCode, long? ledgerAccountCode, long? subsidiaryAccountCode, long? detailAccountCode, long? costCenterAccountCode, long? projectAccountCode,
    DateTime? fromDate, DateTime? toDate, long? fromNumber, long? toNumber, bool? isFinalized,
    short? fromFiscalYear, short? toFiscalYear, IEnumerable<AccDocumentType> types, IEnumerable<DocumentStateTurnover> states, IEnumerable<Domain.Enums.SystemModule> issuerSystems,
    bool hasTurnover, bool hasBalance,
    string? filter = null);

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
