/*
 * Flat user record that uses the same column names User reads from LUsers, such as UserCode,
 * Tozihat and CodeTarafH. It adds display fields such as NameTarafH, Reg_DateMLocal, userRoles and
 * RoleNames. Image data is held as PicThumb bytes or as FileImage text, alongside HasPicThumb,
 * HasSign and IsRabetValtelix flags.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class UserModel
{
    public long UserCode { get; set; }
    public string UserName { get; set; }
    public string PassWord { get; set; }
    public DateTime? Reg_DateM { get; set; }
    public string Reg_DateMLocal { get; set; }
    public string Tozihat { get; set; }
    public bool IsAdminUser { get; set; }
    public bool IsActiveUser { get; set; }
    public string UserTelNo { get; set; }
    public long? CodeTarafH { get; set; }
    public string NameTarafH { get; set; }
    /// <summary>
    /// Starts as an empty list, so it is never null unless a null is assigned.
    /// </summary>
    public List<CheckedModel> UserRoleList { get; set; } = [];
    public string UserEmail { get; set; }
    public string UserMobile { get; set; }
    public bool FourceChangePass { get; set; }
    public string userRoles { get; set; }
    public byte[] PicThumb { get; set; }
    public string FileImage { get; set; }
    public bool HasPicThumb { get; set; }
    public bool IsRabetValtelix { get; set; }
    public long WebUserId { get; set; }
    public bool HasSign { get; set; }
    public string AccessKey { get; set; }
    public string RoleNames { get; set; }
}
