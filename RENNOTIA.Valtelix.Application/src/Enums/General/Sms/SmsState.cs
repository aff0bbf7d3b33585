namespace RENNOTIA.Valtelix.Application.Enums.General.Sms;

/// <summary>
/// Numbered from zero in order.
/// </summary>
public enum SmsState
{
    Draft,

    Inbox,

    Outbox,

    Waiting,

    /// <summary>
    /// Other names the SMS repository uses: a message registered to be sent waits, and a sent
    /// one is in the outbox.
    /// </summary>
    Pending_Registration = Waiting,

    Sent = Outbox
}
