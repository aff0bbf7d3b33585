/*
 * Declares storage operations for treaty rows keyed by a long code. It offers DTO reads, a paged
 * list and a CodeNameModel lookup list.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface ITreatyRowRepository
    {
        Task InsertAsync(TreatyRow entity);

        Task UpdateAsync(TreatyRow entity);

        Task DeleteAsync(long code);

        Task<TreatyRowDto> GetAsync(long code);

        Task<ResultSet<TreatyRowDto>> GetAllAsync(
           string? filter = null,
           string? sort = null,
           int pageNo = -1);

        /// <summary>
        /// selectedCode is a string, while the treaty row key is a long.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetItemsAsync(
           string? search = null,
           string? selectedCode = null);
    }
}
