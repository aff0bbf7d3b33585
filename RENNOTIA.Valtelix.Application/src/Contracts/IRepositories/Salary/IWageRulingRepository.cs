/*
 * Declares storage operations for wage rulings keyed by a long code. It lists rulings per
 * personnel and lists rulings without a wage receipt for a year and month. It offers link checks
 * against workshops, insurance jobs, education types, personnel and contract types, reads the
 * largest ruling number, and lists ruling types.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IWageRulingRepository
    {
        Task InsertAsync(WageRuling entity);

        Task UpdateAsync(WageRuling entity);

        Task DeleteAsync(long code);

        Task<WageRulingDto> GetAsync(long code);

        /// <summary>
        /// personnelCode has no default and must be passed explicitly, even as null.
        /// </summary>
        Task<ResultSet<WageRulingDto>> GetAllAsync(
            long? personnelCode,
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// year, month, workshopCode and serviceLocationCode have no defaults. In this method
        /// selectionCriteria comes before filter and sort.
        /// </summary>
        Task<ResultSet<WageRulingDto>> GetAllNoneWageReceiptAsync(
            int year,
            int month,
            long? workshopCode,
            long? serviceLocationCode ,
            string? selectionCriteria = null,
            string? filter = null,
            string? sort = null,
            int pageNo = -1,
            string? fields = null);

        /// <summary>
        /// Each link check takes the same key type as the related repository: long for workshops,
        /// int for insurance jobs, short for education types and int for contract types.
        /// </summary>
        Task<bool> HasLinkWorkshopAsync(
             long workshopCode);

        Task<bool> HasLinkInsuranceJobAsync(
             int insuranceJobCode);

        Task<bool> HasLinkEducationTypeAsync(
             short educationTypeCode);

        Task<bool> HasLinkPersonnelAsync(long correspondentCode);

        Task<bool> HasLinkContractTypeAsync(
             int contractTypeCode);

        /// <summary>
        /// Returns a long ruling number.
        /// </summary>
        Task<long> GetMaxRulingNumberAsync();

        /// <summary>
        /// Ruling types come back as CodeNameModel pairs with optional search and selectedCode
        /// strings.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetWageRulingTypeAsync(
            string? search = default,
            string? selectedCode = default);
    }
}
