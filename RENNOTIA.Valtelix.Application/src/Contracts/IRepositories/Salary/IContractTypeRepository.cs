/*
 * Declares storage operations for contract types keyed by an int code. Inserts and updates take
 * the domain ContractType. Single reads and paged lists both return ContractTypeDto.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IContractTypeRepository
    {
        Task InsertAsync(ContractType entity);

        Task UpdateAsync(ContractType entity);

        Task DeleteAsync(int code);

        Task<ContractTypeDto> GetAsync(int code);

        Task<ResultSet<ContractTypeDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = 0);

        /// <summary>
        /// The lookup list returns CodeNameModel pairs, and selectedCode is a string even though
        /// the key is an int.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null);
    }
}
