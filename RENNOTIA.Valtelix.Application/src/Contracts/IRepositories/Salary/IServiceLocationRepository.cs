/*
 * Declares storage operations for service locations keyed by an int code. It offers DTO reads, a
 * CodeNameModel lookup list, and two separate maximum queries, one for the code and one for the
 * id.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ServiceLocation;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IServiceLocationRepository
    {
        Task InsertAsync(ServiceLocation entity);

        Task UpdateAsync(ServiceLocation entity);

        Task DeleteAsync(int code);

        Task<ServiceLocationDto> GetAsync(int code);

        Task<ResultSet<ServiceLocationDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = 0);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// GetMaxCodeAsync and GetMaxIdAsync are distinct calls, and both return int.
        /// </summary>
        Task<int> GetMaxCodeAsync();
        
        Task<int> GetMaxIdAsync();
    }
}
