/*
 * Wraps an optional sequence of SmsParamDto entries sent as one batch.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Sms;

namespace RENNOTIA.Valtelix.UI.Models.v2.General.Sms;

public class CreateSmsListVm
{
    public IEnumerable<SmsParamDto>? List { get; set; }
}
