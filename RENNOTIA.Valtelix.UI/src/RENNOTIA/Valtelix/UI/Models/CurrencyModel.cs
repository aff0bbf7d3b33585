/*
 * Describes a currency: Code, Name, a base-currency flag, Summery text and DecimalCount.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class CurrencyModel
{
    public long Code { get; set; }
    public string Name { get; set; }
    public bool IsBaseCurrency { get; set; }
    public string Summery { get; set; }
    public int DecimalCount { get; set; }
}
