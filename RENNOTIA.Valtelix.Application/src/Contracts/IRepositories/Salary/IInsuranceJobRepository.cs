/*
 * Declares storage operations for insurance jobs keyed by an int code. It offers DTO reads, a
 * CodeNameModel lookup list and an existence check.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.InsuranceJob;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IInsuranceJobRepository
    {
        Task InsertAsync(InsuranceJob entity);

        Task UpdateAsync(InsuranceJob entity);

        Task DeleteAsync(int code);

        Task<InsuranceJobDto> GetAsync(int code);

        /// <summary>
        /// Every parameter is optional, and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<InsuranceJobDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Uses the same int key as GetAsync and returns only a yes or no.
        /// </summary>
        Task<bool> IsEntityExistsAsync(int code);
    }
}
