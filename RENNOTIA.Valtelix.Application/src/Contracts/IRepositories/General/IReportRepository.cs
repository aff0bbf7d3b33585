/*
 * Declares report lookups by group name with optional language and systemic filters, parameter
 * reads by group code, and resolution of a group code from a name.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface IReportRepository
    {
        Task<ResultSet<ReportItemDto>> GetItemsAsync(string reportGroupName, Language? lang = null, bool? isSystemic = null, string? search = null, string? selectedCode = null);
        /// <summary>
        /// The long code returned by GetReportGroupCodeAsync matches the group code type this
        /// parameter read expects.
        /// </summary>
        Task<IEnumerable<ReportParameterDto>> GetReportParametersAsync(bool isSystemic, long reportGroupCode);
        Task<long> GetReportGroupCodeAsync(string reportGroupName);
    }
}
