/*
 * Declares storage operations for education types keyed by a short code. It offers DTO reads, a
 * CodeNameModel lookup list and an existence check.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.EducationType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IEducationTypeRepository
    {
        Task InsertAsync(EducationType entity);

        Task UpdateAsync(EducationType entity);

        Task DeleteAsync(short code);

        Task<EducationTypeDto> GetAsync(short code);

        /// <summary>
        /// Unlike the point-of-sale and contract-type lists, pageNo defaults to -1 here.
        /// </summary>
        Task<ResultSet<EducationTypeDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Takes the same short key as GetAsync and DeleteAsync and returns only whether a record
        /// exists, not the record itself.
        /// </summary>
        Task<bool> IsEntityExistsAsync(short code);
    }
}
