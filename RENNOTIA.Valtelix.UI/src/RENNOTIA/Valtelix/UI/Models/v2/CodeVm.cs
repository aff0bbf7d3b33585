/*
 * Wraps one long Code in a sealed class; it reads 0 when unset.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2;

public sealed class CodeVm
{
    public long Code { get; set; }
}
