/*
 * Declares storage for capital documents, identified by long serials and tied to a capitalist.
 * Besides insert and update, it changes single aspects in place: the linked accounting document
 * number for a fiscal year, the confirmed state of many serials at once, and the account. Header
 * and item listings each come in a paged form and in an action form that takes an actionFooter and
 * returns one action DTO. Deletes, lite reads and accounting-number lookups take batches of
 * serials.
 */
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// TrsCapitalDocument repository
    /// </summary>
    public interface ICapitalDocumentRepository
    {
        Task InsertAsync(CapitalDocument entity);
        Task UpdateAsync(CapitalDocument entity);
        Task UpdateAccDocumentNumberAsync(long serial, long? accDocumentNumber, short fiscalYear);
        /// <summary>
        /// One boolean is applied to all given serials, so confirming and unconfirming a mixed set
        /// takes two calls.
        /// </summary>
        Task UpdateStateAsync(IEnumerable<long> serials, bool isConfirmed);
        Task UpdateAccountAsync(CapitalDocument entity);
        Task DeleteAsync(IEnumerable<long> serials);
        Task<CapitalDocumentDto> GetAsync(long serial);
        /// <summary>
        /// The date and serial ranges, confirmation flag and capitalist must be passed, even as
        /// null; the requested user, criteria, filter, sort and page are optional.
        /// </summary>
        Task<ResultSet<CapitalDocumentHeaderDto>> GetAllAsync(DateTime? fromDate, DateTime? toDate,
            long? fromSerial, long? toSerial,
            bool? isConfirmed, long? capitalistCode, int? requestedUserCode = null, string? selectionCriteria = null, string? filter = null,
            string? sort = null, int pageNo = -1);
        
        /// <summary>
        /// Takes the filters of GetAllAsync without sort and paging.
        /// </summary>
        Task<CapitalDocumentActionDto> GetAllActionAsync(string actionFooter, DateTime? fromDate, DateTime? toDate,
        long? fromSerial, long? toSerial,
        bool? isConfirmed, long? capitalistCode, int? requestedUserCode = null, string? selectionCriteria = null, string? filter = null);

        Task<ResultSet<CapitalDocumentItemDto>> GetAllItemAsync(long? documentSerial, string? filter = null,
            string? sort = null, int pageNo = -1);
        
        Task<CapitalDocumentItemActionDto> GetAllItemActionAsync(string actionFooter, long? documentSerial, string? filter = null);
        
        /// <summary>
        /// fiscalYear is optional here, while UpdateAccDocumentNumberAsync requires it.
        /// </summary>
        Task<IEnumerable<long>> GetAccDocumentNumbersAsync(IEnumerable<long> serials, short? fiscalYear = null);
        Task<IEnumerable<CapitalDocumentHeaderLiteDto>> GetAllLiteAsync(IEnumerable<long> serials);
        Task<bool> HasLinkCapitalistAsync(long capitalistCode);
        /// <summary>
        /// Scoped to one capitalist, unlike GetMaxSerialAsync, which takes no argument.
        /// </summary>
        Task<long> GetMaxNumberAsync(long capitalistCode);
        Task<long> GetMaxSerialAsync();
        Task InsertLogAsync(string description, string operationName, string keyValue);
    }
}
