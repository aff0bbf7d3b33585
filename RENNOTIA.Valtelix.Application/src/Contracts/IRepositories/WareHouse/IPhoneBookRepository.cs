using RENNOTIA.Valtelix.Application.DTOs.WareHouse.PhoneBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

/// <summary>
/// Phone book entries are keyed by long codes; names are kept unique.
/// </summary>
public interface IPhoneBookRepository
{
    Task InsertAsync(PhoneBook entity);
    Task UpdateAsync(PhoneBook entity);
    Task DeleteAsync(long code);
    Task<PhoneBookDto> GetAsync(long code);
    Task<ResultSet<PhoneBookDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = 0);
    /// <summary>
    /// Pass the entry's own code when editing so its current name is not reported as a duplicate.
    /// </summary>
    Task<bool> IsNameExistsAsync(string name, long? code = null);
}
