/*
 * Carries one mobile number and one message text, both optional strings.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.General.Sms;

public sealed class CreateSmsVm
{
    public string? MobileNo { get; set; }

    public string? Message { get; set; }
}
