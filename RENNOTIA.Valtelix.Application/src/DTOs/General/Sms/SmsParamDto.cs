namespace RENNOTIA.Valtelix.Application.DTOs.General.Sms;

/// <summary>
/// Carries the text and mobile number of one message to send.
/// </summary>
public class SmsParamDto
{
    public string Message { get; set; }
    public string MobileNo { get; set; }
}
