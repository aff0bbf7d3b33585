/*
 * Declares storage and reporting queries for wage receipts keyed by a long code. There is no
 * UpdateAsync; instead, UpdateCalculatedTaxAsync writes back a batch of receipts. Many reads are
 * scoped to a summary form code and supply its tax disk detail, personnel, workshop and bank data.
 * Other calls count receipts per year-month, check follow-on receipts and links to a wage ruling,
 * and load lite rows for a set of codes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxDisk;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageReceipt;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IWageReceiptRepository
    {
        /// <summary>
        /// round is a required int with no default, so every insert must supply it.
        /// </summary>
        Task InsertAsync(
            WageReceipt entity,
            int round);

        /// <summary>
        /// Takes a sequence of entities and updates them in one call.
        /// </summary>
        Task UpdateCalculatedTaxAsync(IEnumerable<WageReceipt> entities);

        Task DeleteAsync(long code);

        Task<WageReceiptDto> GetAsync(long code);

        /// <summary>
        /// Every parameter is optional. Year and month are separate int? values, the date range
        /// uses fromDate and todate, and selectedCodes and fields are single strings.
        /// </summary>
        Task<ResultSet<WageReceiptDto>> GetAllAsync(
            long? treatyRowCode = default,
            long? serviceLocationCode = default,
            long? workshopCode = default,
            long? projectAccountCode = default,
            int? year = default,
            int? month = default,
            long? fromPersonnelCode = default,
            long? toPersonnelCode = default,
            DateTime? fromDate = default,
            DateTime? todate = default,
            string? filter = null,
            string? sort = null,
            int pageNo = -1,
            string? selectedCodes = null,
            string? fields = null);

        /// <summary>
        /// Takes the same ten filters as GetAllAsync, but here each one must be passed explicitly,
        /// even as null. They are followed by a required actionFooter and an optional filter.
        /// </summary>
        Task<WageReceiptActionDto> GetActionAsync(
            long? treatyRowCode,
            long? serviceLocationCode,
            long? workshopCode,
            long? projectAccountCode,
            int? year,
            int? month,
            long? fromPersonnelCode,
            long? toPersonnelCode,
            DateTime? fromDate,
            DateTime? todate,
            string actionFooter,
            string? filter = null);

        /// <summary>
        /// The only required argument is summaryFormCode, and pageNo defaults to -1.
        /// </summary>
        Task<ResultSet<TaxReceiptDetailDto>> GetTaxDiskDetailAsync(
            long summaryFormCode,
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// fields is an optional sequence of strings, while the same parameter on
        /// GetWorkshopInfoBySummaryFormAsync is required.
        /// </summary>
        Task<ResultSet<WageReceiptPersonnelDto>> GetPersonnelInfoBySummaryFormAsync(
             long summaryFormCode,
             IEnumerable<string>? fields = default,
             string? filter = null,
             string? sort = null,
             int pageNo = -1);

        /// <summary>
        /// Returns a single WageReceiptWorkshopDto, not a result set.
        /// </summary>
        Task<WageReceiptWorkshopDto> GetWorkshopInfoBySummaryFormAsync(
             long summaryFormCode,
             IEnumerable<string> fields);

        /// <summary>
        /// Takes one field name as a string, where the personnel and workshop variants take a
        /// sequence.
        /// </summary>
        Task<ResultSet<WageReceiptBankDto>> GetBankInfoBySummaryFormAsync(
            long summaryFormCode,
            string field);

        /// <summary>
        /// yearMonth is an int, and the count comes back as a long.
        /// </summary>
        Task<long> GetCountAsync(int yearMonth);

        /// <summary>
        /// Takes the wage ruling's long code and an int yearMonth.
        /// </summary>
        Task<bool> HasNextMonthWageReceiptAsync(
             long wageRulingCode,
             int yearMonth);

        Task<bool> HasLinkWageRulingAsync(long wageRulingCode);

        /// <summary>
        /// Returns a plain IEnumerable of lite DTOs for the given long codes.
        /// </summary>
        Task<IEnumerable<WageReceiptLiteDto>> GetLiteListAsync(IEnumerable<long> codes);
    }
}
