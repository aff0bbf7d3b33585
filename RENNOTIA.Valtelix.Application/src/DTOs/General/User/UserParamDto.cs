namespace RENNOTIA.Valtelix.Application.DTOs.General.User;

/// <summary>
/// Carries a user's name, password, summary, flags, correspondent code, contact data, thumbnail
/// bytes and role codes.
/// </summary>
public class UserParamDto
{
    public string Name { get; set; }
    public string Password { get; set; }
    public string Summary { get; set; }
    public bool IsAdmin { get; set; }
    public bool IsActive { get; set; }
    public long CorrespondentCode { get; set; }
    public string Email { get; set; }
    public string MobileNo { get; set; }
    public bool ForceChangePass { get; set; }

    public byte[] PicThumb { get; set; }

    public bool IsValtelixInterface { get; set; }

    /// <summary>
    /// Holds role codes only; it stays null when none are sent.
    /// </summary>
    public IEnumerable<long> Roles { get; set; }
}
