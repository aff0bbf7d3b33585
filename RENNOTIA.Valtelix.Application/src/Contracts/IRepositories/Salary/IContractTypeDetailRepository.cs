using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    /// <summary>
    /// Persistence contract for contract type detail rows, each tied to a contract type and a
    /// year-month interval.
    /// </summary>
    public interface IContractTypeDetailRepository
    {
        Task InsertAsync(ContractTypeDetail entity);

        Task UpdateAsync(ContractTypeDetail entity);

        /// <summary>
        /// Delete takes an int code while GetAsync takes a long, so callers must convert between
        /// the two.
        /// </summary>
        Task DeleteAsync(int code);

        Task<ContractTypeDetailDto> GetAsync(long code);

        /// <summary>
        /// contractTypeCode has no default and must be passed explicitly, even as null.
        /// selectionCriteria, when given, is a WHERE clause over the rate columns, such as
        /// StartYearMonth and EndYearMonth.
        /// </summary>
        Task<ResultSet<ContractTypeDetailDto>> GetAllAsync(
            int? contractTypeCode,
            string? filter = null,
            string? sort = null,
            int pageNo = -1,
            string? selectionCriteria = null);

        Task<bool> IsValidEntityExistsAsync(int yearMonth, long wageRulingCode);

        /// <summary>
        /// Pass code when editing so the row being changed is not counted against its own interval.
        /// </summary>
        Task<bool> IsValidIntervalAsync(
            int contractTypeCode,
            int startYearMonth,
            int endYearMonth,
            int? code = default);

        Task<bool> HasLinkContractTypeAsync(int contractTypeCode);
    }
}
