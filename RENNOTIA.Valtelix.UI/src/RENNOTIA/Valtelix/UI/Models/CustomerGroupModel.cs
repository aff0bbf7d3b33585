/*
 * Customer group record whose Code starts at -1 until it is set.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class CustomerGroupModel
{
    public long Code { get; set; } = -1;
    public string Name { get; set; }
    public string Summery { get; set; }
}
