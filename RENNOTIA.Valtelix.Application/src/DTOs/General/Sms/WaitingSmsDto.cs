namespace RENNOTIA.Valtelix.Application.DTOs.General.Sms;

/// <summary>
/// Holds a queued message's number, text and code, its local activation date-time string and a
/// database name.
/// </summary>
public class WaitingSmsDto
{
    public string MobileNo { get; set; }
    public string Message { get; set; }
    public string DatabaseName { get; set; }
    public long Code { get; set; }
    public string ActiveDateTimeLocal { get; set; }
}
