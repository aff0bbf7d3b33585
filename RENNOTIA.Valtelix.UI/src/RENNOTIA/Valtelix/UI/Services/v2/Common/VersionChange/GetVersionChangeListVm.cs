/*
 * Holds one string Name so it can be passed as an object.
 */
namespace RENNOTIA.Valtelix.UI.Services.v2.Common.VersionChange;

public class GetVersionChangeListVm
{
	public string Name { get; set; }
}
