/*
 * Carries one cloud user-service record: a nullable Code, the lock serial, user code and name,
 * TmpId, the text fields NameTarafH, EtebarAz and EtebarTa, and nullable double counts such as
 * UserCount, HsCount and CodeUnit.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class CloudUserServiceModel
{
    public long? Code { get; set; }
    public string LockSerial { get; set; }
    public long UserCode { get; set; }
    public string UserName { get; set; }
    public string TmpId { get; set; }
    public string NameTarafH { get; set; }
    public string EtebarAz { get; set; }
    public string EtebarTa { get; set; }
    public double? UserCount { get; set; }
    public double? HsCount { get; set; }
    public double? KhCount { get; set; }
    public double? HgCount { get; set; }
    public double? AnCount { get; set; }
    public double? DpCount { get; set; }
    public double? CodeUnit { get; set; }
}
