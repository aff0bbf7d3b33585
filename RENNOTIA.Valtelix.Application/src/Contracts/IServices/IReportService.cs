/*
 * Gets a report as a base64 string from a report code, parameter values, format and session id,
 * and writes base64 content to a path.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Report;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface IReportService
{
    Task<BaseCommandResponse<string>> GetBase64(string reportCode, IEnumerable<ReportParameterValueDto> parameters, string format, string dllSessionId);
    string WriteReport(string base64, string path, string format);
}
