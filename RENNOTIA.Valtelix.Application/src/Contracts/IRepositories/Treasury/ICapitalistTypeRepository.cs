/*
 * Declares storage for capitalist types, read back as CodeNameModel through a single read by long
 * code, a paged list and a search item list.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// TrsCapitalistType repository
    /// </summary>
    public interface ICapitalistTypeRepository
    {
        Task InsertAsync(CapitalistType entity);
        Task UpdateAsync(CapitalistType entity);
        Task DeleteAsync(long code);
        Task<CodeNameModel> GetAsync(long code);
        /// <summary>
        /// pageNo defaults to 0, unlike the -1 used by the other treasury lists here.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetAllAsync(string filter = null,
            string sort = null, int pageNo = 0);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null,
            string selectedCode = null);
    }
}
