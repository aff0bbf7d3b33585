/*
 * Full user record: identity, admin and active flags, linked correspondent, contact data,
 * registration date as DateTime and as a local string, picture and signature bytes with
 * HasPicThumb and HasSign flags, password, and roles as CodeNameModel pairs.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.DTOs.General.User;

public class UserDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public bool IsAdmin { get; set; }
    public bool IsActive { get; set; }
    public long CorrespondentCode { get; set; }
    public string CorrespondentName { get; set; }
    public string MobileNo { get; set; }
    public string Email { get; set; }
    public string Tel { get; set; }
    public long? WebUserId { get; set; }
    public string AccessKey { get; set; }
    public bool ForceChangePass { get; set; }
    public DateTime? RegDate { get; set; }
    public string RegDateLocal { get; set; }
    public bool HasPicThumb { get; set; }
    public bool HasSign { get; set; }
    public byte[] PicThumb { get; set; }
    public byte[] Sign { get; set; }
    public string Summary { get; set; }
    public string Password { get; set; }
    public bool IsValtelixInterface { get; set; }
    /// <summary>
    /// Roles come as code and name pairs here, while UserParamDto takes only role codes as longs.
    /// </summary>
    public IEnumerable<CodeNameModel> Roles { get; set; }
}
