namespace RENNOTIA.Valtelix.UI.Services.v2.General.Profile;

/// <summary>
/// Request body carrying the signed-in user's picture thumbnail; empty or null removes it.
/// </summary>
public class UpdateProfilePicThumbVm
{
	public byte[]? PicThumb { get; set; }
}
