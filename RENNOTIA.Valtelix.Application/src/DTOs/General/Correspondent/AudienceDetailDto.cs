/*
 * Links an audience code to its detail account and account group, each given by code and name.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;

public class AudienceDetailDto
{
    public long Code { get; set; }
    public long DetailAccountCode { get; set; }
    public string DetailAccountName { get; set; } = null!;
    public long DetailAccountGroupCode { get; set; }
    public string DetailAccountGroupName { get; set; } = null!;
}
