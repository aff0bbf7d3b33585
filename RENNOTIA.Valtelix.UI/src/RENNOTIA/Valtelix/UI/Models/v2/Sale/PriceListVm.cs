/*
 * Declares an empty class that can be inherited and has no members of its own.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Sale;

public class PriceListVm
{

}
