/*
 * Wraps a sequence of long codes, which stays null if none is assigned.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2;

public class CodesVm
{
    public IEnumerable<long> Codes { get; set; }
}
