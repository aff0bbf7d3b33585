/*
 * Cached request for menu products with their prices, keyed by an optional menu Code; only the
 * request type is declared here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries
{
    [Cached(3600)]
    public class GetMenuProductsDataQuery : IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
    {
        public short? Code { get; set; }
    }
}
