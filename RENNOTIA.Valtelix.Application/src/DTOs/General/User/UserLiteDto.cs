namespace RENNOTIA.Valtelix.Application.DTOs.General.User;

/// <summary>
/// Compact user record with an int code, password, name, admin and connective flags, contact data,
/// a force-change flag and an optional web user id.
/// </summary>
public class UserLiteDto
{
    public int Code { get; set; }
    public string Password { get; set; }
    public string Name { get; set; }
    public bool IsAdmin { get; set; }
    public bool IsConnective { get; set; }
    /// <summary>
    /// Nullable here, while UserDto holds CorrespondentCode as a plain long.
    /// </summary>
    public long? CorrespondentCode { get; set; }
    public string MobileNo { get; set; }
    public string Email { get; set; }
    public bool ForceChangePass { get; set; }
    public long? WebUserId { get; set; }
}
