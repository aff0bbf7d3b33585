/*
 * Wraps a list of price headers, each extending CodeNameViewModel with two boolean flags.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class PriceHeaderListParamModel
{
    public List<PriceHeader> CustomerPriceList { get; set; }
}
public class PriceHeader : CodeNameViewModel
{
    public bool IsRequire { get; set; }
    public bool IsProductCodeNeed { get; set; } = false;
}
