/*
 * Declares storage for Wallet records. InsertAsync returns a long, unlike most inserts in these
 * contracts, and the key is written apart from the entity through UpdateKeyAsync. A wallet can
 * also be read by its bank account code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Wallet;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface IWalletRepository
{
    Task<long> InsertAsync(Wallet entity);
    Task UpdateAsync(Wallet entity);
    Task UpdateKeyAsync(long code, string key);
    Task DeleteAsync(long code);
    Task<WalletDto> GetAsync(long code);
    Task<ResultSet<WalletDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<WalletItemDto>> GetItemsAsync(string? search = null, string? selectedCode = null);
    Task<WalletDto> GetByBankAccountAsync(long bankAccountCode);
}
