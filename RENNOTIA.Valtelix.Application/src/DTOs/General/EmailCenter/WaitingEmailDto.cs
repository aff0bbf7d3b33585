/*
 * Email waiting to be sent, with address, message, database name, code and activation time as a
 * local string; ReportCode and ReportParameters may be null.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;

public class WaitingEmailDto
{
    public string EmailAddress { get; set; } = null!;

    public string Message { get; set; } = null!;

    public string DatabaseName { get; set; } = null!;

    public long Code { get; set; }

    public string ActiveDateTimeLocal { get; set; } = null!;

    public string? ReportCode { get; set; }

    public string? ReportParameters { get; set; }
}
