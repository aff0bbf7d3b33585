namespace RENNOTIA.Valtelix.Application.Enums.General.Sms;

/// <summary>
/// Numbered from zero in order.
/// </summary>
public enum SmsState
{
    Draft,

    Inbox,

    Outbox,

    Waiting
}
