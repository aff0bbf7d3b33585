/*
 * Passes a sequence of ReportParameterDto entries to a report-settings view; the property stays
 * null if it is never assigned.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Report;

namespace RENNOTIA.Valtelix.UI.Models;

public class UserTaskReportSettingViewModel
{
    public IEnumerable<ReportParameterDto> Parameters { get; set; }
}
