/*
 * Wraps a sequence of long warehouse document serials.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.WareHouse.Document;

public sealed class SerialsVm
{
    public IEnumerable<long> Serials { get; set; }
}
