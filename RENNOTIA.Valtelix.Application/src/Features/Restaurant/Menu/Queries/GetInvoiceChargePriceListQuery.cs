/*
 * Empty class with only a parameterless constructor, so it carries no data.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    public class GetInvoiceChargePriceListQuery
    {
        public GetInvoiceChargePriceListQuery() { }
    }
}
