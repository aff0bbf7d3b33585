/*
 * Declares storage for bank accounts keyed by long codes. Besides insert, update, delete, single
 * read and a paged list, it offers an item list that tells point-of-sale accounts apart and may
 * filter by currency type. It also has link checks against detail and subsidiary accounts, an
 * existence check and a log insert.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// Taf BankAccount repository 
    /// </summary>
    public interface IBankAccountRepository
    {
        Task InsertAsync(BankAccount entity);
        Task UpdateAsync(BankAccount entity);
        Task DeleteAsync(long code);
        Task<BankAccountDto> GetAsync(long code);
        Task<ResultSet<BankAccountDto>> GetAllAsync(string filter = null,
            string sort = null, int pageNo = -1);
        /// <summary>
        /// GetItemsAsync
        /// </summary>
        /// <param name="pos">Pos Account</param>
        Task<ResultSet<BankAccountItemDto>> GetItemsAsync(bool pos, long? currencyTypeCode = null,
            string search = null, string selectedCode = null);
        Task<bool> HasLinkDetailAccountAsync(long detailAccountCode);
        Task<bool> HasLinkSubsidiaryAccountAsync(long subsidiaryAccountCode);
        Task<bool> IsEntityExistsAsync(long code);
        /// <summary>
        /// Takes the description, the operation name and the key value as three separate strings.
        /// </summary>
        Task InsertLogAsync(string description, string operationName, string keyValue);
    }
}
