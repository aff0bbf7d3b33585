/*
 * Declares a plain class, not a MediatR request, whose only member is an empty parameterless
 * constructor.
 */
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Invoice;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

public class GetInvoiceChargePriceListQuery
{
    public GetInvoiceChargePriceListQuery()
    {
    }
}
