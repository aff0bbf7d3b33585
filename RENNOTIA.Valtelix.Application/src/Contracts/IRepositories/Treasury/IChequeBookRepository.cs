/*
 * Declares storage for cheque books keyed by long codes, together with their cancelled sheets.
 * Sheets are inserted and deleted as CancelledChequeBookSheet values and tested by book code plus
 * cheque number. Reads cover a single book that may be null, the sheet details of one book, a
 * paged list, and an item list that can be filtered by currency type and bank.
 */
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// ChequeBook repository
    /// </summary>
    public interface IChequeBookRepository
    {
        Task InsertAsync(ChequeBook entity);
        Task InsertCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet);
        Task UpdateAsync(ChequeBook entity);
        Task DeleteAsync(long code);
        Task DeleteCancelledChequeBookSheetAsync(CancelledChequeBookSheet cancelledChequeBookSheet);
        /// <summary>
        /// Returns a nullable DTO, so callers must handle null.
        /// </summary>
        Task<ChequeBookDto?> GetAsync(long code);
        Task<ResultSet<ChequeBookSheetDetailDto>> GetAllSheetDetailsAsync(long code);
        Task<ResultSet<ChequeBookDto>> GetAllAsync(string? filter = null,
            string? sort = null, int pageNo = -1);

        /// <summary>
        /// All four arguments are optional; currency type and bank narrow the items in addition to
        /// the search text.
        /// </summary>
        Task<ResultSet<ChequeBookItemsDto>> GetItemsAsync(string? search = null,
            string? selectedCode = null, long? currencyTypeCode = null, long? bankCode = null);
        Task<bool> HasLinkBankAsync(long bankCode);
        Task<bool> IsCancelledSheetAsync(long code, long chequeNumber);
        Task InsertLogAsync(string description, string operationName, string keyValue);
    }
}
