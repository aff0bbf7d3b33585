/*
 * Declares read and update access to wage factors keyed by a short code. There are no insert or
 * delete members. Factors can be fetched by code or by latin name, listed by type or by a raw SQL
 * condition, narrowed to lookup items, and read as the temp-factor set.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Enums.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IWageFactorRepository
    {
        Task UpdateAsync(WageFactor entity);

        Task<WageFactorDto> GetAsync(short code);

        /// <summary>
        /// The result type is nullable, so callers must handle a null DTO.
        /// </summary>
        Task<WageFactorDto?> GetByLatinNameAsync(string latinName);

        /// <summary>
        /// type is an optional WageFactorType filter, and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<WageFactorDto>> GetAllAsync(
            WageFactorType? type = null,
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// Factors matching sqlCondition, a WHERE clause over the factor columns (Type, IsAmount,
        /// LatinName ...); pageNumber -1 returns every row.
        /// </summary>
        Task<ResultSet<WageFactorDto>> GetAllAsync(string sqlCondition, int pageNumber = -1);

        /// <summary>
        /// isDec, isAmount and type are all optional, and each defaults to null.
        /// </summary>
        Task<ResultSet<WageFactorItemDto>> GetItemsAsync(
            bool? isDec = null,
            bool? isAmount = null,
            WageFactorType? type = null,
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Returns a plain IEnumerable of item DTOs instead of a paged ResultSet.
        /// </summary>
        Task<IEnumerable<WageFactorItemDto>> GetTempFactorsAsync();
    }
}
