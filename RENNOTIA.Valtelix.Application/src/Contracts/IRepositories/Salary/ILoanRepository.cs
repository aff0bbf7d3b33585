/*
 * Declares storage operations for loans keyed by a long code. Beyond the usual CRUD, it updates
 * installment settlement, returns paid installments for a wage receipt, and checks links to loan
 * types and personnel.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Loan;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface ILoanRepository
    {
        Task InsertAsync(Loan entity);

        Task UpdateAsync(Loan entity);

        /// <summary>
        /// isSettled comes first, and both following codes are long, so swapping installmentCode
        /// and code still compiles.
        /// </summary>
        Task UpdateManualSettlementStateAsync(bool isSettled, long installmentCode, long code);

        Task DeleteAsync(long code);

        /// <summary>
        /// A single read returns LoanDetailDto, while GetAllAsync returns the shorter LoanDto rows.
        /// </summary>
        Task<LoanDetailDto> GetAsync(long code);

        Task<ResultSet<LoanDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// Keyed by a wage receipt code, not by a loan code.
        /// </summary>
        Task ReturnPaidInstallmentAsync(long wageReceiptCode);

        Task<bool> HasLinkLoanTypeAsync(int loanTypeCode);

        Task<bool> HasLinkPersonnelAsync(long correspondentCode);
    }
}
