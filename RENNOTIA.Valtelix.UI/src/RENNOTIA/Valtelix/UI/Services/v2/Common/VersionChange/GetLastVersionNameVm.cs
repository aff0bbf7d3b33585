/*
 * Holds one ValtelixModule value so it can be passed as an object.
 */
using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.UI.Services.v2.Common.VersionChange;

public class GetLastVersionNameVm
{
	public ValtelixModule Module { get; set; }
}
