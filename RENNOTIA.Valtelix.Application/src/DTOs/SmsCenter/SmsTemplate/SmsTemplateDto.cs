/*
 * An SMS template: code, title, message text and the event code it is tied to.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.SmsCenter.SmsTemplate;

public class SmsTemplateDto {
    public long   Code      { get; set; }
    public string Title     { get; set; }
    public string Message   { get; set; }
    public int    EventCode { get; set; }
}
