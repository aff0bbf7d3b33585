/*
 * Declares storage operations for workshops keyed by a long code. It offers DTO reads, a
 * CodeNameModel lookup list and an existence check.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IWorkshopRepository
    {
        Task InsertAsync(Workshop entity);

        Task UpdateAsync(Workshop entity);

        Task DeleteAsync(long code);

        Task<WorkshopDto> GetAsync(long code);

        Task<ResultSet<WorkshopDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Takes the same long key as GetAsync and returns only whether the record exists.
        /// </summary>
        Task<bool> IsEntityExistsAsync(long code);
    }
}
