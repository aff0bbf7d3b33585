namespace RENNOTIA.Valtelix.UI.Services.v2.General.Profile;

/// <summary>
/// Request body carrying the signed-in user's signature image; empty or null removes it.
/// </summary>
public class UpdateProfileSignVm
{
	public byte[]? Sign { get; set; }
}
