/*
 * Wraps one short Code, which reads 0 when unset.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2;

public class CodeShortVm
{
    public short Code { get; set; }
}
