/*
 * Declares storage operations for organizational positions keyed by an int code. Both single reads
 * and lists return CodeNameModel pairs, and GetMaxCodeAsync returns an int of the key's type.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IOrganizationalPositionRepository
    {
        Task InsertAsync(OrganizationalPosition entity);

        Task UpdateAsync(OrganizationalPosition entity);

        Task DeleteAsync(int code);

        Task<CodeNameModel> GetAsync(int code);

        /// <summary>
        /// All filters are optional, and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        Task<int> GetMaxCodeAsync();
    }
}
