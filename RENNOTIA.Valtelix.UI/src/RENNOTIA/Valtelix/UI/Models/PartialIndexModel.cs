/*
 * Bundles the data a shared layout partial needs: expiry figures, online user count, company name
 * and image string, shortcuts, and role limits. RoleLimits comes wrapped in a BaseCommandResponse,
 * so readers reach the list through that response object.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Role;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.UI.Models;

public class PartialIndexModel
{
    public string ExpireDayCount { get; set; }
    public string ExpireDate { get; set; }
    public int OnlineUserCount { get; set; }
    public string CompanyImage64 { get; set; }
    public string CompanyName { get; set; }
    public string ShortCuts { get; set; }
    public BaseCommandResponse<IEnumerable<RoleLimitDto>> RoleLimits { get; set; }
}
