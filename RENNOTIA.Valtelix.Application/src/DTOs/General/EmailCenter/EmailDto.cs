/*
 * Email log entry with address, message, registration and send or receive date and time as
 * strings, error text, and a report code with its parameters.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.EmailCenter;

public class EmailDto
{
    public long Code { get; set; }

    public string EmailAddress { get; set; }

    public string Message { get; set; }

    public string RegDateLocal { get; set; }

    public string RegTime { get; set; }

    public string SendReceiveDateLocal { get; set; }

    public string SendReceiveTime { get; set; }

    public string Error { get; set; }

    public string ReportCode { get; set; }

    public string ReportParameters { get; set; }
}
