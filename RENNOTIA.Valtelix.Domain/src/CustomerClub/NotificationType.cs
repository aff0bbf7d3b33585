/*
 * Notification channels, SMS or email, each with a Persian Description label.
 */
using System.ComponentModel;

namespace RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

public enum NotificationType
{
    [Description("پیامک")]
    Sms = 1,
    [Description("ایمیل")]
    Email = 2
}
