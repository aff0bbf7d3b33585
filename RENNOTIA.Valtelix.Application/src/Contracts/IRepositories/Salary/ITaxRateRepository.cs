/*
 * Declares storage operations for tax rates keyed by an int code. GetAsync returns the full
 * TaxRateDto, while lists return the header form.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface ITaxRateRepository
    {
        Task InsertAsync(TaxRate entity);

        Task UpdateAsync(TaxRate entity);

        Task DeleteAsync(int code);

        Task<TaxRateDto> GetAsync(int code);

        /// <summary>
        /// Returns TaxRateHeaderDto rows, and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<TaxRateHeaderDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);
    }
}
