/*
 * Reads report metadata through the shared connection context. GetItemsAsync merges the external
 * ValtelixPlusExtDbApp report list with the local one and hands the SQL to the inherited
 * GetAllAsync for filtering and sorting. GetReportParametersAsync lists the parameters of a report
 * group from one of the two databases. GetReportGroupCodeAsync maps a group name to its code,
 * always from the external database.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class ReportRepository(IConnectionContext connectionContext) 
    : GenericRepository(connectionContext), IReportRepository
{
    /// <summary>
    /// Combines reports from the ValtelixPlusExtDbApp database with local TblReports; local codes
    /// get "-" and IsNew appended so the two sources stay apart.
    /// </summary>
    public async Task<ResultSet<ReportItemDto>> GetItemsAsync(
        string reportGroupName,
        Language? lang = null,
        bool? isSystemic = null,
        string? search = null,
        string? selectedCode = null)
    {
        // The combo sort is used when present, and otherwise the list is ordered by Code.
        string valueName = (GetSortCombo(selectedCode: selectedCode, defaultSort: "Name", fieldCode: "Code") ?? "Code");
        // The search text is matched against the Code and Name columns, and the result goes to
        // GetAllAsync as its filter rather than into this SQL.
        string filter = GetFilterCombo(search: search, fieldCode: "Code", fieldName: "Name")!;

        // Both halves apply the same group and language filters, and the group filter is dropped
        // when the name is empty. A null or Fa language also keeps rows whose Lang is NULL, while
        // any other member is written into the SQL by its name. Only an explicit false for
        // isSystemic keeps just the local rows with IsNew = 1. A local report with Code 12 and
        // IsNew 1 comes back as "12-1".
        var sql = $"""
            SELECT 
               Code = CAST(Code AS varchar),
               Name = RepName,
               GroupName = RepGrp
            FROM [ValtelixPlusExtDbApp].dbo.Gn_tblReports 
            WHERE 1=1
               {(reportGroupName.IsNotEmpty() ? " AND RepGrp = @ReportGroupName " : "")}
               {(lang is null or Language.Fa ? "AND (Lang IS NULL OR Lang = 'Fa')" : $"AND Lang = '{lang}'")}
            UNION ALL 
            SELECT 
               Code = CAST(Code AS varchar) + N'-' + CAST(IsNew AS varchar(1)), 
               Name = RepName,
               GroupName = RepGrp
            FROM TblReports 
            WHERE 1=1
            {(reportGroupName.IsNotEmpty() ? "AND RepGrp = @ReportGroupName" : "")}
            {(lang is null or Language.Fa ? "AND (Lang IS NULL OR Lang = 'Fa')" : $"AND Lang = '{lang}'")}
            {(isSystemic.HasValue && isSystemic.Value.Not() ? "AND ISNew = 1" : "")}
            """;

        // Always asks for page 1, and only the group name is bound because the language value is
        // already written into the SQL.
        return await GetAllAsync<ReportItemDto>(sql,
                                            filter: filter,
                                            pageNo: 1,
                                            sort: valueName,
                                            param: new { ReportGroupName = reportGroupName });
    }

    /// <summary>
    /// isSystemic reads the parameter tables from ValtelixPlusExtDbApp instead of the current
    /// database; rows come ordered by Radif.
    /// </summary>
    public async Task<IEnumerable<ReportParameterDto>> GetReportParametersAsync(bool isSystemic, long reportGroupCode)
    {
        // Both tables take the same prefix, so the join never mixes tables from the two databases.
        string sql = $"""
            SELECT 
               Code = Dsp.Code,
               Name = CtrlName, 
               Caption = Dsp.CtrlCaption, 
               DefaultValue = Dsp.DefSqlValue, 
               Dsp.ListSql,
               Dsp.SystemId,
               Dsp.CtrlType, 
               Dsp.Tozihat,
               [Order] = Dsp.Radif 
            FROM {(isSystemic ? "ValtelixPlusExtDbApp.." : "")}Gn_ReportEntityDatasets En
            INNER JOIN  {(isSystemic ? "ValtelixPlusExtDbApp.." : "")}Gn_ReportDataSetParams Dsp ON Dsp.CodeEntDatatSet = En.Code 
            WHERE CodeEntity = @ReportGroupCode
            ORDER BY Dsp.Radif
            """;

        return await _connectionContext.QueryAsync<ReportParameterDto>(sql, new { ReportGroupCode = reportGroupCode });
    }

    /// <summary>
    /// With no matching group the scalar result is the default, zero.
    /// </summary>
    public async Task<long> GetReportGroupCodeAsync(string reportGroupName)
    {
        string sql = "SELECT Code FROM ValtelixPlusExtDbApp..Gn_ReportEntity WHERE ReportGroup = @ReportGroupName";
        return await _connectionContext.ExecuteScalarAsync<long>(sql, new { ReportGroupName = reportGroupName });
    }
}
