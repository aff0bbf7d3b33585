/*
 * Declares storage operations for summary forms keyed by a long code. Lists are bounded by a
 * required date range. Further calls read the linked accounting document number, check links to
 * wage receipts, and set or clear a document link identified by document number and fiscal year.
 */
using System;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface ISummaryFormRepository
    {
        Task InsertAsync(SummaryForm entity);

        Task UpdateAsync(SummaryForm entity);

        Task DeleteAsync(long code);

        Task<SummaryFormDetailDto> GetAsync(long code);

        /// <summary>
        /// fromDate and toDate are required DateTime values. The remaining parameters are optional,
        /// and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<SummaryFormDto>> GetAllAsync(
            DateTime fromDate,
            DateTime toDate,
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        Task<long> GetMaxCodeAsync();

        Task<long> GetAccDocumentNumberAsync(long code);

        Task<bool> HasLinkWageReceiptAsync(long wageReceiptCode);

        /// <summary>
        /// Identifies the link by a long document number and a short fiscal year, not by the
        /// summary form code.
        /// </summary>
        Task UnLinkDocumentAsync(long documentNumber, short fiscalYear);

        /// <summary>
        /// Takes the form's long code followed by the same document number and fiscal year pair
        /// that UnLinkDocumentAsync uses.
        /// </summary>
        Task SetLinkDocumentAsync(long code, long documentNumber, short fiscalYear);
    }
}
