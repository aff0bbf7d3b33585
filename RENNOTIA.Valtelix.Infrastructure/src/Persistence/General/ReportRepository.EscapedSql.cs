/*
 * Reads report definitions and their parameters, both from the current database and from a
 * separately named report database. GetItemsAsync merges the two report tables into one paged
 * list. GetReportGroupCodeAsync turns a group name into the code that GetReportParametersAsync
 * takes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class ReportRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IReportRepository
    {
        /// <summary>
        /// External rows keep a plain code, while TblReports rows get the code plus '-' and IsNew,
        /// so code 12 with IsNew 1 becomes "12-1" and the two sources stay distinguishable. A null
        /// or Fa language matches Lang 'Fa' or NULL, and any other language must match exactly.
        /// isSystemic false keeps only local rows with IsNew = 1. The order falls back to Code when
        /// GetSortCombo returns null.
        /// </summary>
        public async Task<ResultSet<ReportItemDto>> GetItemsAsync(string reportGroupName, Language? lang = null, bool? isSystemic = null, string search = null, string selectedCode = null)
        {
            string sort = GetSortCombo(selectedCode, "Name", "Code");
            string filter = GetFilterCombo(search, "Code", "Name", null);
            if (sort is null)
            {
                sort = "Code";
            }
            string sql = $"SELECT \r\n   Code = CAST(Code AS varchar),\r\n   Name = RepName,\r\n   GroupName = RepGrp\r\nFROM [GheyasPlusExtDbApp].dbo.Gn_tblReports \r\nWHERE 1=1\r\n   {(reportGroupName.IsNotEmpty() ? " AND RepGrp = @ReportGroupName " : "")}\r\n   {(!(lang.HasValue && lang.GetValueOrDefault() != Language.Fa) ? "AND (Lang IS NULL OR Lang = 'Fa')" : "AND Lang = '" + lang.ToString() + "'")}\r\nUNION ALL \r\nSELECT \r\n   Code = CAST(Code AS varchar) + N'-' + CAST(IsNew AS varchar(1)), \r\n   Name = RepName,\r\n   GroupName = RepGrp\r\nFROM TblReports \r\nWHERE 1=1\r\n{(reportGroupName.IsNotEmpty() ? "AND RepGrp = @ReportGroupName" : "")}\r\n{(!(lang.HasValue && lang.GetValueOrDefault() != Language.Fa) ? "AND (Lang IS NULL OR Lang = 'Fa')" : "AND Lang = '" + lang.ToString() + "'")}\r\n{((isSystemic.HasValue && isSystemic.Value.Not()) ? "AND ISNew = 1" : "")}";
            return await GetAllAsync<ReportItemDto>(sql, filter, 1, sort, null, new
            {
                ReportGroupName = reportGroupName
            });
        }

        /// <summary>
        /// isSystemic decides whether both joined tables come from the report database or from the
        /// current one. Parameters are returned ordered by Radif.
        /// </summary>
        public async Task<IEnumerable<ReportParameterDto>> GetReportParametersAsync(bool isSystemic, long reportGroupCode)
        {
            string sql = $"SELECT \r\n   Code = Dsp.Code,\r\n   Name = CtrlName, \r\n   Caption = Dsp.CtrlCaption, \r\n   DefaultValue = Dsp.DefSqlValue, \r\n   Dsp.ListSql,\r\n   Dsp.SystemId,\r\n   Dsp.CtrlType, \r\n   Dsp.Tozihat,\r\n   [Order] = Dsp.Radif \r\nFROM {(isSystemic ? "GheyasPlusExtDbApp.." : "")}Gn_ReportEntityDatasets En\r\nINNER JOIN  {(isSystemic ? "GheyasPlusExtDbApp.." : "")}Gn_ReportDataSetParams Dsp ON Dsp.CodeEntDatatSet = En.Code \r\nWHERE CodeEntity = @ReportGroupCode\r\nORDER BY Dsp.Radif";
            return await _connectionContext.QueryAsync<ReportParameterDto>(sql, new
            {
                ReportGroupCode = reportGroupCode
            });
        }

        /// <summary>
        /// Returns 0 when no group has that name, because the scalar defaults.
        /// </summary>
        public async Task<long> GetReportGroupCodeAsync(string reportGroupName)
        {
            string sql = "SELECT Code FROM GheyasPlusExtDbApp..Gn_ReportEntity WHERE ReportGroup = @ReportGroupName";
            return await _connectionContext.ExecuteScalarAsync<long>(sql, new
            {
                ReportGroupName = reportGroupName
            });
        }
    }
}
