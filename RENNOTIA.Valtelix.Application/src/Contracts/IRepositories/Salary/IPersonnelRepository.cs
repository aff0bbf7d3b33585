/*
 * Declares storage operations for personnel keyed by a long code. It offers paged lists, lookup
 * lists, a tax-disk format listing tied to a summary form, and a wage-ruling-aware item list.
 * Three uniqueness-style checks cover insurance number, equivalent code and personnel number.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IPersonnelRepository
    {
        Task InsertAsync(Personnel entity);

        Task UpdateAsync(Personnel entity);

        Task DeleteAsync(long code);

        Task<PersonnelDto> GetAsync(long code);

        Task<ResultSet<PersonnelDto>> GetAllAsync(
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// Unlike most lookup lists in these contracts, this one takes a pageNo, and it defaults to
        /// 1.
        /// </summary>
        Task<ResultSet<CodeNameModel>> GetItemsAsync(
            string? search = null,
            string? selectedCode = null,
            int pageNo = 1);

        /// <summary>
        /// summaryFormCode is required, and the result uses the PersonnelTaxDiskDto shape instead
        /// of PersonnelDto.
        /// </summary>
        Task<ResultSet<PersonnelTaxDiskDto>> GetAllInTaxDiskFormatAsync(
            long summaryFormCode,
            string? filter = null,
            string? sort = null,
            int pageNo = -1);

        /// <summary>
        /// yearMonth is the only required argument. The personnel, workshop, service location and
        /// treaty row codes are long? values defaulting to null, and pageNo defaults to 1.
        /// </summary>
        Task<ResultSet<PersonnelItemDto>> GetItemsWithWageRulingAsync(
            int yearMonth,
            long? personnelCode = default,
            long? workshopCode = default,
            long? serviceLocationCode = default,
            long? treatyRowCode = default,
            string? search = null,
            string? selectedCode = null,
            int pageNo = 1);

        /// <summary>
        /// Each of the three Is...ExistsAsync checks takes the value as a string plus an optional
        /// long? personnelCode that defaults to null.
        /// </summary>
        Task<bool> IsInsuranceNumberExistsAsync(
            string insuranceNumber,
            long? personnelCode = default);

        Task<bool> IsEquivalentCodeExistsAsync(
            string equivalentCode,
            long? personnelCode = default);

        Task<bool> IsPersonnelNumberExistsAsync(
            string personnelNumber,
            long? personnelCode = default);

        /// <summary>
        /// The parameter is named correspondentCode, and like personnel codes it is a long.
        /// </summary>
        Task<bool> HasLinkCorrespondentAsync(long correspondentCode);
    }
}
