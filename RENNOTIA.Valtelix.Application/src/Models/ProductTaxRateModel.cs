/*
 * Tax-rate entry: a string Id, a decimal Vat, its description and __Rc.
 */
namespace RENNOTIA.Valtelix.Application.Models;

public class ProductTaxRateModel
{
    public string Id { get; set; }
    public decimal Vat { get; set; }
    public string DescriptionOfId { get; set; }
    public int __Rc { get; set; }
}
