/*
 * Declares storage for treasury cash desks keyed by long codes. An optional currency-type filter
 * narrows the paged list and the item list, and the item list can also be narrowed to one user.
 * Link checks against subsidiary and detail accounts and two existence checks complete it.
 */
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CashDeskAggregate;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashDesk;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// Taf Cash Desk repository 
    /// </summary>
    public interface ICashDeskRepository
    {
        Task InsertAsync(CashDesk entity);
        Task UpdateAsync(CashDesk entity);
        Task DeleteAsync(long code);
        /// <summary>
        /// The single read returns CashDeskDetailDto, while the list returns CashDeskDto rows.
        /// </summary>
        Task<CashDeskDetailDto> GetAsync(long code);
        Task<ResultSet<CashDeskDto>> GetAllAsync(long? currencyTypeCode = null,string? filter = null,
            string? sort = null, int pageNo = -1);
        Task<ResultSet<CashDeskItemDto>> GetItemsAsync(long? currencyTypeCode = null,
            int? userCode = null,
            string? search = null, string? selectedCode = null);
        Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode);
        Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
        Task<bool> IsEntityExistsAsync(long code);
        /// <summary>
        /// Asks by user code rather than desk code and accepts an optional database name.
        /// </summary>
        Task<bool> IsValidEntityExistsAsync(int userCode, string databaseName = "");
    }
}
