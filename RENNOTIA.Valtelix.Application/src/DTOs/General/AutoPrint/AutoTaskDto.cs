/*
 * Print task tied to an auto-print report by code, with session, parameters, database name and
 * send and due times; nullable checks are off.
 */
using System.Dynamic;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.AutoPrint;

public class AutoTaskDto
{
    public int AutoPrintReportsCode { get; set; }

    public int Code { get; set; }

    public string SessionId { get; set; }

    public string ReportParams { get; set; }

    /// <summary>
    /// Non-nullable DateTime, so an unset value reads as DateTime.MinValue; only UserCode can be
    /// null.
    /// </summary>
    public DateTime SendDateTime { get; set; }

    public DateTime DueDateTime { get; set; }

    public string DataBaseName { get; set; }

    public int? UserCode { get; set; }
}
