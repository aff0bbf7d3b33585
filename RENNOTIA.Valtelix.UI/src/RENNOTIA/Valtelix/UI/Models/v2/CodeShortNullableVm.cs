/*
 * Request model carrying a single optional short code.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2;

public class CodeShortNullableVm
{
	public short? Code { get; set; }
}
