/*
 * Sealed input for creating a web session record. It holds the session id, a nullable user code
 * and a user name, and the first and last request times. It also has an active flag and the
 * strings ClinetIp, Token, DbName, DeviceName, CompanyName, LsSerial and UserPosts, with nullable
 * ActiveYear, IsAdminUsr, Appsid and LoginByToken.
 */
using System;

namespace RENNOTIA.Valtelix.Application.DTOs.WebSession;

public sealed class CreateWebSessionDto
{
    public string SessionId { get; set; }
    public int? UserCode { get; set; }
    public string UserName { get; set; }
    public DateTime FirstRqTime { get; set; }
    public DateTime LastRqTime { get; set; }
    public bool IsActive { get; set; }
    public string ClinetIp { get; set; }
    public string Token { get; set; }
    public string DbName { get; set; }
    public string DeviceName { get; set; }
    public string CompanyName { get; set; }
    public string LsSerial { get; set; }
    public int? ActiveYear { get; set; }
    public bool? IsAdminUsr { get; set; }
    public string UserPosts { get; set; }
    public int? Appsid { get; set; }
    public bool? LoginByToken { get; set; }
}
