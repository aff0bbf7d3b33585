namespace RENNOTIA.Valtelix.Domain.Dtos.Notify;

/// <summary>
/// A row of the notice center (ValtelixPlusExtDbApp..Snc_NoticeCenter): the notice, the module
/// notice code it belongs to, the lock serial it is meant for and its expiry date (a local-calendar
/// string; empty or null never expires).
/// </summary>
public class NoticeCenterDto
{
    public long Code { get; set; }
    public long CodeNotice { get; set; }
    public string LockSerial { get; set; }
    public string ExpireDate { get; set; }
}
