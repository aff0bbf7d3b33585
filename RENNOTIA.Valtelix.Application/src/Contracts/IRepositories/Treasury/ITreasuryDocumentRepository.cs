/*
 * Declares the data-access contract for treasury documents, each identified by a long serial and
 * carrying a separate document number. Besides insert, update and bulk delete, it offers filtered
 * paging over headers, items and cheques, cheque turnover history, counts and maximum numbers,
 * HasLink checks that return a bool per referenced code, and two InsertLogAsync overloads. The
 * GetAllAsync/GetActionAsync and GetAllChequeAsync/GetChequeActionAsync pairs take nearly the same
 * filters, so a selection can be listed and summarised with the same criteria plus a footer
 * string.
 */
using RENNOTIA.Valtelix.Application.DTOs.General;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface ITreasuryDocumentRepository
{
    Task InsertAsync(TreasuryDocument entity);
    Task UpdateAsync(TreasuryDocument entity);
    /// <summary>
    /// The accounting document number is nullable, so null is a permitted value for a single
    /// serial.
    /// </summary>
    Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber);
    /// <summary>
    /// Applies one isConfirmed value to a collection of serials rather than to a single document.
    /// </summary>
    Task UpdateStateAsync(IEnumerable<long> serials, bool isConfirmed);
    /// <summary>
    /// Takes a from/to pair for each of four account levels; only the subsidiary pair is required,
    /// while the detail, cost center and project pairs are nullable.
    /// </summary>
    Task UpdateAccountAsync(long fromSubsidiaryAccountCode, long toSubsidiaryAccountCode, long? fromDetailAccountCode, long? toDetailAccountCode,
        long? fromCostCenterAccountCode, long? toCostCenterAccountCode, long? fromProjectAccountCode, long? toProjectAccountCode);
    Task DeleteAsync(IEnumerable<long> serials);
    /// <summary>
    /// Only the fiscal year is required; every other filter is optional, defaulting to null, false,
    /// or -1 for the page. selectedSerials is a string rather than a collection, and fields is a
    /// separate string.
    /// </summary>
    Task<ResultSet<TreasuryDocumentHeaderDto>> GetAllAsync(short fiscalYear, bool onlyTrs = false, int? issuerUserCode = null,
        IEnumerable<TrsOperationType>? trsOperationType = null, long? branchCode = null,
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null, bool? isConfirm = null,
        ShopSystemType? subSystem = null, string? selectedSerials = null, string? filter = null, string? sort = null,
        int pageNo = -1, string? fields = null);
    /// <summary>
    /// The serial is nullable, so items can be queried without naming one document.
    /// </summary>
    Task<ResultSet<TreasuryDocumentItemDto>> GetAllItemsAsync(long? serial, TrsOperationType? trsOperationType = null,
        string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// isChequeIn is the only required argument; the operation types, isGaurantee, year and
    /// endSalMali are all optional filters.
    /// </summary>
    Task<ResultSet<ChequeDto>> GetAllChequeAsync(bool isChequeIn, IEnumerable<TrsOperationType>? trsOperationTypes = null, bool? isGaurantee = null,
        short? year = null, DateTime? endSalMali = null,
        string? selectionCriteria = null, string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// Outgoing cheques can be narrowed by serials, article codes, cheque book, a single date or a
    /// date range, and the canceled-cheque flag; every filter is optional.
    /// </summary>
    Task<ResultSet<ChequeOutLiteDto>> GetAllChequeOutAsync(IEnumerable<long>? serials = null, IEnumerable<long>? articleCodes = null,
        long? chequeBookCode = null, DateTime? date = null, DateTime? fromDate = null, DateTime? toDate = null,
        bool? includeCanceledCheques = null, string? filter = null, string? sort = null, int pageNo = -1);
    /// <summary>
    /// This counterpart takes only serials, article codes and one date, with no paging, filter or
    /// sort.
    /// </summary>
    Task<ResultSet<ChequeInLiteDto>> GetAllChequeInAsync(IEnumerable<long>? serials = null, IEnumerable<long>? articleCodes = null, DateTime? date = null);
    /// <summary>
    /// Returns a plain sequence for one cheque code, with separate methods for incoming and
    /// outgoing cheques.
    /// </summary>
    Task<IEnumerable<ChequeTurnoverDto>> GetChequeInTurnoverAsync(long chequeCode);
    Task<IEnumerable<ChequeTurnoverDto>> GetChequeOutTurnoverAsync(long chequeCode);
    /// <summary>
    /// Received cheques that fall due on the given local date; the date string is passed as given.
    /// </summary>
    Task<ResultSet<ReceivedChequeByMaturityDateDto>> GetReceiptChequeByMaturityDateAsync(string maturityDateLocal);
    /// <summary>
    /// Loads one document by serial; filter, sort and the TrsOperationType narrowing are all
    /// optional.
    /// </summary>
    Task<TreasuryDocumentDto> GetAsync(long serial, string? filter = null, string? sort = null, TrsOperationType? operationType = null);
    Task<long> GetMaxNumberAsync();
    /// <summary>
    /// fromDate and toDate must be passed but may be null; the serial is an optional further
    /// argument.
    /// </summary>
    Task<long> GetCountAsync(DateTime? fromDate, DateTime? toDate, long? serial = null);
    Task<long> GetChequeOpeningSerialAsync();
    /// <summary>
    /// Returns a document serial for one cheque code, with isChequeIn choosing which cheque side is
    /// searched.
    /// </summary>
    Task<long> GetLastChequeOperationDocumentSerialAsync(long chequeCode, bool isChequeIn);
    /// <summary>
    /// Each HasLink member takes a single code and returns a bool; the code types differ, with a
    /// short fiscal year, an int user code and long codes elsewhere.
    /// </summary>
    Task<bool> HasLinkFiscalYearAsync(short fiscalYear);
    Task<bool> HasLinkCorrespondentAsync(long correspondentCode);
    Task<bool> HasLinkCorrespondentWithChequeAsync(long correspondentCode);
    Task<bool> HasLinkChequeBookAsync(long chequeBookCode);
    Task<bool> HasLinkCostIncomeAsync(long costIncomeCode);
    Task<bool> HasLinkCashDeskAsync(long cashDeskCode);
    Task<bool> HasLinkBankAccountAsync(long bankAccountCode);
    Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode);
    Task<bool> HasLinkUserAsync(int userCode);
    Task<bool> HasLinkItemAsync(long itemCode);
    /// <summary>
    /// Takes an optional serial alongside the number being checked.
    /// </summary>
    Task<bool> IsNumberExistsAsync(long number, long? serial = null);
    /// <summary>
    /// A cheque is identified here by its cheque book code together with its cheque number.
    /// </summary>
    Task<bool> IsChequeIssuedAsync(long chequeBookCode, long chequeNumber);
    Task InsertLogAsync(string description, string operationName, string keyValue);
    /// <summary>
    /// A log entry that names no key value; what it concerns is told in the content itself.
    /// </summary>
    Task InsertLogAsync(string logContent, string operationName);
    /// <summary>
    /// fiscalYear defaults to 0 when not given.
    /// </summary>
    Task<IEnumerable<TreasuryDocumentHeaderLiteDto>> GetAllHeaderAsync(IEnumerable<long> serials, short fiscalYear = 0);
    /// <summary>
    /// Takes the same filters as GetAllAsync without sort, paging or fields, plus a required
    /// actionFooter before the fiscal year.
    /// </summary>
    Task<TreasuryDocumentActionDto> GetActionAsync(string actionFooter, short fiscalYear, bool onlyTrs = false, 
        int? issuerUserCode = null, IEnumerable<TrsOperationType>? trsOperationType = null, long? branchCode = null, 
        DateTime? fromDate = null, DateTime? toDate = null, long? fromNumber = null, long? toNumber = null, 
        bool? isConfirm = null, ShopSystemType? subSystem = null, string? selectedSerials = null, string? filter = null);
    /// <summary>
    /// These three take a collection of serials and return long values; the two sale system members
    /// have identical signatures.
    /// </summary>
    Task<IEnumerable<long>> GetLinkedDocumentNumbersAsync(IEnumerable<long> serials);
    Task<IEnumerable<long>> GetLinkSaleSystemAsync(IEnumerable<long> serials);
    Task<IEnumerable<long>> GetLinkSaleSystemPosAsync(IEnumerable<long> serials);
    /// <summary>
    /// Takes no arguments and returns bank names as CodeNameModel pairs.
    /// </summary>
    Task<IEnumerable<CodeNameModel>> GetBankNamesAsync();
    /// <summary>
    /// Mirrors GetAllChequeAsync without paging or sort and adds actionFooter; the end date is
    /// named documentToDate here instead of endSalMali, and the year is fiscalYear instead of year.
    /// </summary>
    Task<ChequeActionDto> GetChequeActionAsync(string actionFooter, bool isChequeIn, IEnumerable<TrsOperationType>? trsOperationTypes = null, 
        bool? isGaurantee = null, short? fiscalYear = null, DateTime? documentToDate = null, string? selectionCriteria = null, string? filter = null);
}
