/*
 * Declares storage operations for loan types keyed by an int code. Single reads and lists return
 * only CodeNameModel, so a loan type is exposed as a code and name pair.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface ILoanTypeRepository
    {
        Task InsertAsync(LoanType entity);

        Task UpdateAsync(LoanType entity);

        Task DeleteAsync(int code);

        Task<CodeNameModel> GetAsync(int code);

        Task<ResultSet<CodeNameModel>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Returns an int, the same type as the code key.
        /// </summary>
        Task<int> GetMaxCodeAsync();
    }
}
