/*
 * Two flat license records. UserLicenseModel carries code, name, callback URL, portal key, an
 * active flag and a day count. UserLockSerials adds a lock serial, EtebarAz and EtebarTa as
 * strings, a save place, online user counts with a limit and an expiry flag.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Talroza.Service;

public class UserLicenseModel {
    public string Code        { get; set; }
    public string Name        { get; set; }
    public string CallBackUrl { get; set; }
    public string PortalKey   { get; set; }
    public bool   IsActive    { get; set; }
    public int    DayCount    { get; set; }
}

public class UserLockSerials {
    public string NameTarafH      { get; set; }
    public string LockSerial      { get; set; }
    public string PortalKey       { get; set; }
    public string EtebarAz        { get; set; }
    public string EtebarTa        { get; set; }
    public int    DayCount        { get; set; }
    public string SavePlace       { get; set; }
    public string CallBackUrl     { get; set; }
    public int    OnlineUser      { get; set; }
    public int    LimitOnlineUser { get; set; }
    public bool   IsExpired       { get; set; }
}
