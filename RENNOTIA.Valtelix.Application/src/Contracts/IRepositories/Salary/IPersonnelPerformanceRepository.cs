/*
 * Declares storage operations for personnel performance rows keyed by a long code. Rows can be
 * inserted one at a time or as a batch. They can be deleted either by code or by the personnel,
 * year-month and type triple. Listing, action and existence queries share a set of workshop, type,
 * period and personnel-range filters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary
{
    public interface IPersonnelPerformanceRepository
    {
        Task InsertAsync(PersonnelPerformance entity);

        /// <summary>
        /// This overload takes a whole sequence of entities in one call.
        /// </summary>
        Task InsertAsync(IEnumerable<PersonnelPerformance> entities);

        Task UpdateAsync(PersonnelPerformance entity);

        Task DeleteAsync(long code);

        /// <summary>
        /// Identifies rows by personnel code, an int yearMonth and a short type, rather than by the
        /// row's own code.
        /// </summary>
        Task DeleteAsync(long personnelCode, int yearMonth, short type);

        Task<PersonnelPerformanceDto> GetAsync(long code);

        /// <summary>
        /// The six leading filters have no defaults and must be passed explicitly, even as null.
        /// Only filter, sort, pageNo, selectionCriteria and fields are optional.
        /// </summary>
        Task<ResultSet<PersonnelPerformanceDto>> GetAllAsync(
            long? workshopCode,
            short? type,
            short? year,
            short? month,
            long? fromPersonnelCode,
            long? toPersonnelCode,
            string? filter = null,
            string? sort = null,
            int pageNo = 0,
            string? selectionCriteria = null,
            string? fields = null);

        /// <summary>
        /// Takes the same six required filters as GetAllAsync, plus a required actionFooter string
        /// and an optional filter. It returns a single PersonnelPerformanceActionDto instead of a
        /// result set.
        /// </summary>
        Task<PersonnelPerformanceActionDto> GetActionAsync(
            long? workshopCode,
            short? type,
            short? year,
            short? month,
            long? fromPersonnelCode,
            long? toPersonnelCode,
            string actionFooter,
            string? filter = null);

        Task<bool> HasLinkPersonnelAsync(long personnelCode);

        /// <summary>
        /// The first four arguments are required. code and treatyRowCode are long? values that
        /// default to null.
        /// </summary>
        Task<bool> IsPerformanceExists(
            long personnelCode,
            long workshopCode,
            int yearMonth,
            short type,
            long? code = default,
            long? treatyRowCode = default);
    }
}
