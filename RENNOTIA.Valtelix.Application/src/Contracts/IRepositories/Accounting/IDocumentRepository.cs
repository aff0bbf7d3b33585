/*
 * Declares the storage contract for accounting documents and their articles. It covers header
 * writes, bulk state changes over lists of document numbers, account code reassignment, and
 * pairing of debit and credit articles as settlements. Most reads come in pairs: a ResultSet query
 * with sort and pageNo, and an Action query that takes an actionFooter string and the same filters
 * without paging. An isNote flag on several members separates note documents from ordinary ones,
 * and single documents are addressed by number together with fiscal year.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface IDocumentRepository
{
    #region Commands

    Task InsertAsync(Document entity);
    Task InsertBankDiscrepancyLinkAsync(DocumentBankStatementLink entity);
    /// <summary>
    /// isNote is optional and defaults to false, as it does on GetHeaderAsync and GetAsync.
    /// </summary>
    Task UpdateAsync(Document entity, bool isNote = false);
    /// <summary>
    /// The bulk members in this block take an IEnumerable&lt;long&gt; of document numbers and no
    /// fiscal year, unlike DeleteAsync, which needs both.
    /// </summary>
    Task UpdateNumbersAsync(long newNumber, IEnumerable<long> numbers);
    Task UpdateDailyCodeAsync(long dailyCode, long number);
    Task UpdateCertainStateAsync(bool isCertain, IEnumerable<long> numbers);
    /// <summary>
    /// Takes no state flag, unlike UpdateCertainStateAsync just above, which takes isCertain.
    /// </summary>
    Task UpdateFinalStateAsync(IEnumerable<long> numbers);
    Task UpdateReferenceDocumentCode(long referenceDocumentCode, IEnumerable<long> numbers);
    /// <summary>
    /// Takes from/to code pairs for four account levels. The subsidiary pair is required, while the
    /// detail, cost center and project pairs are nullable. No document number or fiscal year is
    /// passed.
    /// </summary>
    Task UpdateAccountAsync
        (long fromSubsidiaryAccountCode, long toSubsidiaryAccountCode,
        long? fromDetailAccountCode, long? toDetailAccountCode,
        long? fromCostCenterAccountCode, long? toCostCenterAccountCode,
        long? fromProjectAccountCode, long? toProjectAccountCode);
    Task UpdateArticleAsync(long articleCode, string summary, string? trackingCode);
    /// <summary>
    /// Number comes before fiscal year here, as in IsCertainedAsync, while GetHeaderAsync and
    /// GetAsync take fiscal year first. A short fiscal year passed into the long number slot still
    /// compiles, because short widens to long.
    /// </summary>
    Task DeleteAsync(long number, short fiscalYear);

    #endregion

    #region Queries

    Task<DocumentDto> GetHeaderAsync(short fiscalYear, long number, bool isNote = false);
    Task<IEnumerable<DocumentHeaderLiteDto>> GetHeaderLiteByItemAsync(IEnumerable<long> itemCodes);
    /// <summary>
    /// These maxima take isNote but no fiscal year. Their INoteDocumentRepository counterparts take
    /// a fiscal year instead, and the daily code also takes a date in both.
    /// </summary>
    Task<long> GetMaxNumberAsync(bool isNote);
    Task<long> GetMaxReferenceCodeAsync(bool isNote);
    Task<long> GetMaxDailyCodeAsync(bool isNote, DateTime date);
    Task<long> GetCountAsync(DateTime? fromDate = null, DateTime? toDate = null, short? fiscalYear = null);
    /// <summary>
    /// Every filter here is optional, whereas GetCertainedArticleCountAsync requires an Account.
    /// </summary>
    Task<long> GetArticleCountAsync(Account? account = null, short? fiscalYear = null, long? number = null);
    Task<long> GetCertainedArticleCountAsync(Account account);
    Task<long> GetNoteCountAsync(DateTime? fromDate = null, DateTime? toDate = null);
    Task<decimal> GetAccountBalanceAsync(Account account, DateTime? toDate = null);

    Task<ResultSet<AccountTurnoverDto>> GetAccountTurnoverAsync(
        short? fiscalYear, long? subsidiaryAccountCode = null,
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null,
        bool? hasTurnover = null, string? filter = null, string? sort = null, int pageNo = 0);

    /// <summary>
    /// Unlike GetAccountTurnoverAsync, fiscalYear is a required short here, and there is no sort or
    /// pageNo.
    /// </summary>
    Task<AccountTurnoverActionDto> GetAccountTurnoverActionAsync(
        string actionFooter, short fiscalYear,
        long? subsidiaryAccountCode = null,
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null,
        bool? hasTurnover = null, string? filter = null);

Task<ResultSet<AccountTurnoverByCurrencyDto>> GetAccountTurnoverByCurrencyAsync
        (bool? profitLossEffectable, bool? hasBalance = null);

    Task<IEnumerable<DocumentHeaderLiteDto>> GetLiteListAsync(IEnumerable<long>? numbers = null,
        bool? hasReferenceDocument = null, bool? isFinalized = null, DateTime? toDate = null);

    /// <summary>
    /// Only this paged variant accepts sort, pageNo and fields. GetAllActionAsync repeats the
    /// remaining filters after its actionFooter.
    /// </summary>
    Task<ResultSet<DocumentHeaderDto>> GetAllAsync(DateTime? fromDate, DateTime? toDate, long? fromNumber,
        long? toNumber, DocumentState? state, bool? hasReferenceDocument = null,
        string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = 0,
        string? fields = null, AccDocumentType? type = null, bool? isNote = null, Domain.Enums.SystemModule? issuerSystem = null);

    Task<DocumentActionDto> GetAllActionAsync(string actionFooter, DateTime? fromDate,
        DateTime? toDate, long? fromNumber, long? toNumber, DocumentState? state,
        bool? hasReferenceDocument = null, string? selectionCriteria = null, string? filter = null,
        AccDocumentType? type = null, bool? isNote = null, Domain.Enums.SystemModule? issuerSystem = null);

    /// <summary>
    /// This is the widest article query. It filters by codes at every account level, by number,
    /// date and fiscal year ranges, and by settlement, reference and bank link flags. states
    /// arrives as one string here, not as the typed collection used by the turnover queries.
    /// </summary>
    Task<ResultSet<ArticleDto>> GetArticlesAsync(short? fromFiscalYear, short? toFiscalYear,
        IEnumerable<AccDocumentType>? types = null, IEnumerable<long>? subsidiaryAccountCodes = null,
        Domain.Enums.SystemModule? subSystem = null,
        long? fromNumber = null, long? toNumber = null, DateTime? fromDate = null, DateTime? toDate = null,
        long? groupAccountCode = null, long? ledgerAccountCode = null, long? detailAccountCode = null,
        long? costCenterAccountCode = null, long? projectAccountCode = null, long? referenceDocumentCode = null,
        bool? hasReferenceDocument = null, long? currencyTypeCode = null,
        bool? isFinalized = null, bool? hasBankDiscrepancyLink = null, bool? loadPreviousBalance = null,
        bool? isSettled = null, string? selectionCriteria = null, string? states = null,
        int? groupedCommercialBook = null,
        string? filter = null, string? sort = null, int pageNo = 0);

    /// <summary>
    /// Compared with GetArticlesAsync, this footer query has no loadPreviousBalance, states or
    /// groupedCommercialBook parameters, and no sort or pageNo, so callers cannot pass those
    /// options to it.
    /// </summary>
    Task<ArticleActionDto> GetArticlesActionAsync(string actionFooter, short? fromFiscalYear,
        short? toFiscalYear,
        IEnumerable<AccDocumentType>? types = null, IEnumerable<long>? subsidiaryAccountCodes = null,
        Domain.Enums.SystemModule? subSystem = null,
        long? fromNumber = null, long? toNumber = null, DateTime? fromDate = null, DateTime? toDate = null,
        long? groupAccountCode = null, long? ledgerAccountCode = null, long? detailAccountCode = null,
        long? costCenterAccountCode = null, long? projectAccountCode = null, long? referenceDocumentCode = null,
        bool? hasReferenceDocument = null, long? currencyTypeCode = null, bool? isFinalized = null,
        bool? hasBankDiscrepancyLink = null, bool? isSettled = null,
        string? selectionCriteria = null, string? filter = null);

    Task<ResultSet<ArticleDto>> GetAllStateArticlesAsync(long? documentNumber = null, bool? isNoteDocument = null,
        string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = 0);

    Task<ArticleActionDto> GetAllStateArticlesActionAsync(string actionFooter, long? documentNumber = null,
        bool? isNoteDocument = null,
        string? selectionCriteria = null, string? filter = null);

    Task<bool> HasLinkFiscalYearAsync(short fiscalYear);
    Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryCode);
    Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
    Task<bool> HasLinkTreasuryDocumentItemAsync(long treasuryDocumentSerial, short fiscalYear);
    /// <summary>
    /// Each of these state checks takes a list of numbers and returns one bool for the whole list.
    /// </summary>
    Task<bool> IsInTempStateAsync(IEnumerable<long> numbers);
    Task<bool> IsInCertainStateAsync(IEnumerable<long> numbers);
    /// <summary>
    /// Whether the voucher stored under number in the fiscal year is in the certain state.
    /// </summary>
    Task<bool> IsCertainedAsync(long number, short fiscalYear);
    Task<bool> IsInNoteStateAsync(IEnumerable<long> numbers);
    Task<bool> IsNoteDocumentExistsAsync(DateTime toDate);
    Task<IEnumerable<long>> GetSettledArticleCodesAsync(long number, short fiscalYear);
    Task<IEnumerable<ArticleLiteDto>> GetArticlesLiteAsync(IEnumerable<long>? articleCodes = null,
        long? documentNumber = null, short? fiscalYear = null);

    Task SetAutoCodeAsync(short fiscalYear);
    /// <summary>
    /// A settlement is keyed by one debit article code and one credit article code and carries an
    /// amount. DeleteSettleArticleAsync takes the same pair, while the two DeleteBy members take a
    /// list from one side only.
    /// </summary>
    Task SettleArticleAsync(long debitArticleCode, long creditArticleCode, decimal settlementAmount);
    Task DeleteSettleArticleAsync(long debitArticleCode, long creditArticleCode);
    Task DeleteByDebitArticleAsync(IEnumerable<long> debitArticleCodes);
    /// <summary>
    /// Removes settlements for every listed credit article in one call.
    /// </summary>
    Task DeleteByCreditArticleAsync(IEnumerable<long> creditArticleCodes);
    Task UnLinkReferenceDocumentAsync(IEnumerable<long> referenceDocumentCodes);

    #endregion

    /// <summary>
    /// Same parameters and return type as GetHeaderAsync.
    /// </summary>
    Task<DocumentDto> GetAsync(short fiscalYear, long number, bool isNote = false);

    /// <summary>
    /// fiscalYear is a long here, not the short used by the other members, and currentNumber is
    /// optional.
    /// </summary>
    Task<bool> CheckUniqueNumber(bool isNote, long number, long fiscalYear, long? currentNumber = null);

    Task<bool> IsExistsFromOtherSystemAsync(short fiscalYear, IEnumerable<long> numbers);

    Task<bool> IsExistOpeningDocumentAsync(short fiscalYear);

    Task<long> GetReferencedDocumentCountAsync(short fiscalYear, IEnumerable<long> numbers);

    Task<bool> CheckLinkWithTreasurySystemAsync();

    Task<long> GetAheadFinalizedDocumentCountAsync(short fiscalYear, DateTime date);

    /// <summary>
    /// Returns ArticleSettledResultSet rather than ResultSet&lt;ArticleDto&gt;. articleType picks
    /// the debit or credit side, and isSettled stays nullable.
    /// </summary>
    Task<Application.DTOs.Accounting.Article.ArticleSettledResultSet> GetArticlesBySettlementStateAsync
        (DebitCreditType articleType, bool? isSettled, long? subsidiaryAccountCode = null,
        long? detailAccountCode = null, long? costCenterAccountCode = null, long? projectAccountCode = null,
        DateTime? fromDate = null, DateTime? toDate = null,
        decimal? amount = null, short? fiscalYear = null, string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = 0);


    /// <summary>
    /// Retrieves a paginated list of articles settled for a specific article and type.
    /// </summary>
    /// <param name="articleCode">The code of the article for which settled articles are retrieved.</param>
    /// <param name="articleType">The debit or credit type of the settlement.</param>
    /// <param name="selectionCriteria">Optional selection criteria to filter articles.</param>
    /// <param name="filter">Optional filter to refine search results.</param>
    /// <param name="sort">Optional sorting expression.</param>
    /// <param name="pageNo">The page number to retrieve (default is 0).</param>
    /// <returns>A result set of article DTOs.</returns>
    Task<ResultSet<ArticleDto>> GetSettledArticlesAsync(long articleCode, DebitCreditType articleType,
        string? selectionCriteria = null, string? filter = null, string? sort = null,
        int pageNo = 0);


    /// <summary>
    /// Not paged. The code, date and fiscal year are all required.
    /// </summary>
    Task<IEnumerable<SubsiadiaryAccountBalanceDto>> GetSubsidiaryAccountBalance(long code, DateTime date, short fiscalYear);

    /// <summary>
    /// These three level checks take only the subsidiary account code, with no fiscal year or
    /// document number.
    /// </summary>
    Task<bool> HasLinkSubsidiaryAccountDetailLevelAsync(long subsidiaryAccountCode);
    Task<bool> HasLinkSubsidiaryAccountCostCenterLevelAsync(long subsidiaryAccountCode);
    Task<bool> HasLinkSubsidiaryAccountProjectLevelAsync(long subsidiaryAccountCode);
    Task InsertLogAsync(string description, string operationName, string keyValue);
}
